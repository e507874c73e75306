using System.Collections.Generic;
using Entitas;
using Zalvevex.Common;
using Zenject;

namespace Zalvevex
{
    /// <summary>
    /// Restores the saved unlocked tricks, unlocks the tricks that start unlocked and builds the
    /// cache of unlocked hashes. Tricks the migrations unlocked earlier are kept.
    /// </summary>
    public class InitUnlockedTricksSystem : IInitializeSystem
    {
        readonly Contexts _contexts;
        readonly GameConfig _config;

        [Inject] readonly TricksService _tricksService;

        public InitUnlockedTricksSystem(Contexts contexts, GameConfig config)
        {
            _contexts = contexts;
            _config = config;
        }

        public void Initialize()
        {
            // Must match the key written by SaveUnlockedTricksSystem.
            if (PersistentStorage.HasKey(SaveKeys.unlockedTricks))
            {
                var ids = PersistentStorage.GetStringList(SaveKeys.unlockedTricks);
                if (ids != null)
                {
                    foreach (var id in ids)
                    {
                        // Ids no longer in the config are dropped.
                        var trick = _config.trickConfig.GetTrick(id);
                        if (trick != null)
                        {
                            _tricksService.UnlockTrick(trick.TrickHash);
                        }
                    }
                }
            }

            foreach (var trick in _config.trickConfig.Tricks)
            {
                if (trick.StartsUnlocked)
                {
                    _tricksService.UnlockTrick(trick.TrickHash);
                }
            }

            var cache = new HashSet<int>();
            foreach (var entity in _contexts.meta.GetGroup(MetaMatcher.UnlockedTrick).GetEntities())
            {
                cache.Add(entity.unlockedTrick.trickHash);
            }
            _contexts.meta.ReplaceUnlockedTrickCache(cache);
        }
    }
}
