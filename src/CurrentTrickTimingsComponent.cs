using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Zalvevex
{
    /// <summary>
    /// Unique meta component holding the input window of the running trick, in trick time.
    /// </summary>
    [Meta]
    [Unique]
    public class CurrentTrickTimingsComponent : IComponent
    {
        public float minSuccess;
        public float minPerfect;
        public float maxPerfect;
        public float maxSuccess;
    }
}
