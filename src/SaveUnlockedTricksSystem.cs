/*
 * Mirrors the set of unlocked tricks into persistent storage. Each added or removed trick rebuilds
 * the full id list from the group, overwrites the stored list and then raises the meta save
 * request flag.
 */
using System.Collections.Generic;
using Entitas;
using Zalvevex.Common;

namespace Zalvevex
{
    /// <summary>
    /// Writes the ids of all unlocked tricks to storage and requests a save whenever one is
    /// added or removed.
    /// </summary>
    public class SaveUnlockedTricksSystem : ReactiveSystem<MetaEntity>
    {
        readonly Contexts _contexts;
        readonly IGroup<MetaEntity> _unlockedTricks;

        public SaveUnlockedTricksSystem(Contexts contexts) : base(contexts.meta)
        {
            _contexts = contexts;
            _unlockedTricks = contexts.meta.GetGroup(MetaMatcher.UnlockedTrick);
        }

        protected override ICollector<MetaEntity> GetTrigger(IContext<MetaEntity> context)
        {
            return context.CreateCollector(MetaMatcher.UnlockedTrick.AddedOrRemoved());
        }

        protected override bool Filter(MetaEntity entity)
        {
            // Removals must pass too: the removed entity no longer has the component, yet its id
            // has to leave the stored list.
            return true;
        }

        protected override void Execute(List<MetaEntity> entities)
        {
            var ids = new List<string>();
            foreach (var entity in _unlockedTricks.GetEntities())
            {
                ids.Add(entity.unlockedTrick.trickId);
            }

            // Written before the flag is set; with no unlocked tricks an empty list is stored.
            PersistentStorage.SetStringList(SaveKeys.unlockedTricks, ids);
            _contexts.meta.flagSaveRequest = true;
        }
    }
}
