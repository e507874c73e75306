/*
 * UI component holding the panel view that the ad systems open and close.
 */
using Entitas;

namespace Zalvevex {
    [UiAttribute]
    public class AdPanelComponent : IComponent {
        public IPanelView instance;
    }
}
