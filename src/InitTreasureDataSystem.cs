using Entitas;

namespace Zalvevex
{
    /// <summary>
    /// Sets the unique wrapper that queues analytics events.
    /// </summary>
    public class InitTreasureDataSystem : IInitializeSystem
    {
        readonly Contexts _contexts;

        public InitTreasureDataSystem(Contexts contexts)
        {
            _contexts = contexts;
        }

        public void Initialize()
        {
            _contexts.meta.ReplaceTreasureDataWrapper(new TreasureDataWrapper());
        }
    }
}
