/*
 * Unique meta component holding the round's last recorded fail reason.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Zalvevex {
    [Meta]
    [Unique]
    public class CurrentFailReasonComponent : IComponent {
        public FailReason currentFailReason;
    }
}
