/*
 * Raises the unique save-request flag each time a game state component is added, so
 * HandleSaveRequestSystem then writes storage.
 */
using System.Collections.Generic;
using Entitas;

namespace Zalvevex
{
	public class SaveOnModeChangeSystem: ReactiveSystem<MetaEntity>
	{
		Contexts _contexts;

		public SaveOnModeChangeSystem(Contexts contexts) : base (contexts.meta)
		{
			_contexts = contexts;
		}

		protected override ICollector<MetaEntity> GetTrigger(IContext<MetaEntity> context)
		{
			return context.CreateCollector (MetaMatcher.GameState.Added ());
		}

		protected override bool Filter(MetaEntity entity)
		{
			return true;
		}

		protected override void Execute(List<MetaEntity> entities)
		{
			_contexts.meta.flagSaveRequest = true;
		}
	}
}
