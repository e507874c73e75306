/*
 * Writes persistent storage when the unique save-request flag is set, then clears the flag.
 * Clearing removes the component, so a later request adds it again and triggers this system once
 * more.
 */
using System.Collections.Generic;
using Entitas;
using Zalvevex.Common;

namespace Zalvevex
{
	public class HandleSaveRequestSystem: ReactiveSystem<MetaEntity>
	{
		Contexts _contexts;

		public HandleSaveRequestSystem(Contexts contexts) : base(contexts.meta)
		{
			_contexts = contexts;
		}

		protected override ICollector<MetaEntity> GetTrigger(IContext<MetaEntity> context)
		{
			return context.CreateCollector (MetaMatcher.SaveRequest);
		}

		protected override bool Filter(MetaEntity entity)
		{
			return entity.flagSaveRequest;
		}

		protected override void Execute(List<MetaEntity> entities)
		{
			PersistentStorage.Save (false);
			_contexts.meta.flagSaveRequest = false;
		}
	}
}
