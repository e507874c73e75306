using Entitas;

namespace Zalvevex
{
    /// <summary>
    /// A trick is unlocked when an UnlockedTrick entity holds it; the unique cache keeps the
    /// unlocked hashes for quick checks once the trick systems have built it.
    /// </summary>
    public class TricksService
    {
        readonly Contexts _contexts;
        readonly GameConfig _config;
        readonly IGroup<MetaEntity> _unlockedTricks;

        public TricksService(Contexts contexts, GameConfig config)
        {
            _contexts = contexts;
            _config = config;
            _unlockedTricks = contexts.meta.GetGroup(MetaMatcher.UnlockedTrick);
        }

        /// <summary>
        /// skipCache reads the entities themselves, for callers that run before the cache exists
        /// or that create unlock entities directly (the save migrations).
        /// </summary>
        public bool IsTrickUnlocked(int trickHash, bool skipCache)
        {
            if (!skipCache && _contexts.meta.hasUnlockedTrickCache)
            {
                return _contexts.meta.unlockedTrickCache.instance.Contains(trickHash);
            }

            foreach (var entity in _unlockedTricks.GetEntities())
            {
                if (entity.unlockedTrick.trickHash == trickHash)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Unlocking twice, or a hash that no configured trick has, changes nothing.
        /// </summary>
        public void UnlockTrick(int trickHash)
        {
            if (IsTrickUnlocked(trickHash, true))
            {
                return;
            }

            var trick = _config.trickConfig.GetTrick(trickHash);
            if (trick == null)
            {
                return;
            }

            _contexts.meta.CreateEntity().AddUnlockedTrick(trick.TrickId, trickHash);
            // The cache set is shared by reference, so the unlock is seen at once.
            if (_contexts.meta.hasUnlockedTrickCache)
            {
                _contexts.meta.unlockedTrickCache.instance.Add(trickHash);
            }
        }
    }
}
