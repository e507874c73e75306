using Entitas;
using Zalvevex.Common;

namespace Zalvevex
{
    /// <summary>
    /// Starts the trick manager; StatsSystem reads its trick definitions later, so this feature
    /// must come before it.
    /// </summary>
    public class InitTrickManagerSystem : IInitializeSystem
    {
        public void Initialize()
        {
            Manager<TrickManager>.Instance.Init();
        }
    }
}
