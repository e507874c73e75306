/*
 * Loads the free-award counter and last-added time from persistent storage into the meta context
 * at start-up, or seeds both values on first run. Both unique components must exist before the
 * other free-award systems or FreeAwardsService read them.
 */
using Entitas;
using Zalvevex.Common;
using UnityEngine;

namespace Zalvevex
{
    public class InitFreeAwardsSystem : IInitializeSystem, ISystem
    {
        private Contexts _contexts;
        private GameConfig _config;
        
        public InitFreeAwardsSystem(Contexts contexts, GameConfig gameConfig)
        {
            _contexts = contexts;
            _config = gameConfig;
        }

        public void Initialize()
        {
            int freeAwardsCounter;
            System.DateTime lastTimeAdded;
            if (WasInitialized())
            {
                // Clamped so that lowering the cap in config cannot leave more stored awards than
                // allowed.
                freeAwardsCounter = Mathf.Min(PersistentStorage.GetInt("tbs.freeAwards.counter"),
                    _config.freeAwardsConfig.maxNumberOfAwards);
                lastTimeAdded = PersistentStorage.GetDate("tbs.freeAwards.lastTimeAdded");
            }
            else
            {
                // A first run grants one award and starts the timer now, and both values are
                // written at once.
                freeAwardsCounter = 1;
                lastTimeAdded = UnbiasedTime.Instance.Now();
                
                PersistentStorage.SetInt("tbs.freeAwards.counter", freeAwardsCounter);
                PersistentStorage.SetDate("tbs.freeAwards.lastTimeAdded", lastTimeAdded);
            }

            _contexts.meta.ReplaceFreeAwardsCounter(freeAwardsCounter);
            _contexts.meta.ReplaceFreeAwardsAddedTime(lastTimeAdded);
        }

        bool WasInitialized()
        {
            // If only one of the two keys exists, the first-run branch overwrites both.
            return PersistentStorage.HasKey("tbs.freeAwards.counter")
                   && PersistentStorage.HasKey("tbs.freeAwards.lastTimeAdded");
        }
    }
}
