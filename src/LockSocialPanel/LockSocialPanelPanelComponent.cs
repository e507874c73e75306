/*
 * UI component that holds the lock panel's view so the main system can open or close it.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Zalvevex.LockSocialPanel
{
    [Ui]
    public class LockSocialPanelPanelComponent : IComponent
    {
        public IPanelView instance;
    }
}
