/*
 * UI-context components: a holder for the reposition panel view and a unique flag that opens or
 * closes it.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Zalvevex.AR {
    [UiAttribute]
    public class ARRepositionPanelComponent : IComponent {
        public IPanelView instance;
    }

    [Unique, CustomPrefix("flag"), UiAttribute]
    public class OpenRepositionPanelComponent : IComponent {
    }
}
