/*
 * Unique meta component storing a single float duration value.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Zalvevex {

    [Unique]
    [Meta]
    public class RoundDurationComponent : IComponent {
        public float duration;
    }
}
