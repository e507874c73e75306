/*
 * Passes the poor-network state to every poor-network listener entity whenever that unique
 * component is added or replaced, which CheckRoutine does on each timeout and each success.
 */
using System.Collections.Generic;
using Entitas;

namespace Zalvevex.Network
{
	public class NotifyPoorNetworkListenerSystem : ReactiveSystem<MetaEntity>
	{
		private Contexts _contexts;
		private IGroup<MetaEntity> _listenerGroup;

		public NotifyPoorNetworkListenerSystem(Contexts contexts) : base(contexts.meta)
		{
			_contexts = contexts;
			_listenerGroup = _contexts.meta.GetGroup(MetaMatcher.PoorNetworkListener);
		}

		protected override ICollector<MetaEntity> GetTrigger(IContext<MetaEntity> context)
		{
			// Also fires on removal; the filter drops that, since poorNetwork is gone then.
			return context.CreateCollector(MetaMatcher.PoorNetwork.AddedOrRemoved());
		}

		protected override bool Filter(MetaEntity entity)
		{
			return entity.hasPoorNetwork;
		}

		protected override void Execute(List<MetaEntity> entities)
		{
			// Every listener gets the single unique isPoor value, not anything taken from the
			// triggering entities.
			MetaEntity[] cachedEntities = _listenerGroup.GetEntities();

			for (int i = 0; i < cachedEntities.Length; i++)
			{
				MetaEntity cachedEntity = cachedEntities[i];
				cachedEntity.poorNetworkListener.listener.NotifyNetworkCondition(_contexts.meta.poorNetwork.isPoor);
			}
		}
	}
}
