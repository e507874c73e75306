/*
 * Unique, serializable meta component that stores a single integer counter value.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Zalvevex {
    [System.Serializable]
    [Unique][Meta]
    public class PlayerTotalRoundsCounterComponent : IComponent {
        public int value;
    }
}
