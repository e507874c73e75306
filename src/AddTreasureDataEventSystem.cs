/*
 * Forwards each queued analytics event to the shared TreasureData wrapper and then destroys its
 * entity. The wrapper comes from the unique TreasureDataWrapper component, which must exist before
 * Execute runs.
 */
using Entitas;
using System.Collections.Generic;

namespace Zalvevex
{
	public class AddTreasureDataEventSystem : ReactiveSystem<MetaEntity>
	{
		private readonly Contexts _contexts;
	
		public AddTreasureDataEventSystem(Contexts contexts) : base(contexts.meta)
		{
			_contexts = contexts;
		}

		protected override ICollector<MetaEntity> GetTrigger(IContext<MetaEntity> context)
		{
			return context.CreateCollector(MetaMatcher.TreasureDataEvent);
		}

		protected override bool Filter(MetaEntity entity)
		{
			return entity.hasTreasureDataEvent;
		}

		protected override void Execute(List<MetaEntity> entities)
		{
			// The wrapper is read once per batch. Each collected entity's data dictionary is
			// passed to the same wrapper instance.
			TreasureDataWrapper wrapper = _contexts.meta.treasureDataWrapper.wrapper;

			foreach (var entity in entities) {
				wrapper.AddEvent(entity.treasureDataEvent.data);

				// Destroying the entity after forwarding means each event is handed to the wrapper
				// only once.
				entity.Destroy();
			}
		}
	}
}
