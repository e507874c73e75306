/*
 * Broadcasts each new current network status to every entity carrying a network status listener.
 * The group is read each time the system runs, so listeners registered later still get future
 * changes.
 */
using System.Collections.Generic;
using Entitas;
using Zalvevex.Network;

namespace Zalvevex.Network
{
	public class NotifyNetworkStatusListenerSystem : ReactiveSystem<MetaEntity>
	{
		private Contexts _contexts;
		private IGroup<MetaEntity> _listenerGroup;

		public NotifyNetworkStatusListenerSystem(Contexts contexts) : base(contexts.meta)
		{
			_contexts = contexts;
			_listenerGroup = _contexts.meta.GetGroup(MetaMatcher.NetworkStatusListener);
		}

		protected override ICollector<MetaEntity> GetTrigger(IContext<MetaEntity> context)
		{
			return context.CreateCollector(MetaMatcher.CurrentNetworkStatus);
		}

		protected override bool Filter(MetaEntity entity)
		{
			return entity.hasCurrentNetworkStatus;
		}

		protected override void Execute(List<MetaEntity> entities)
		{
			NetworkStatus network = _contexts.meta.currentNetworkStatus.status;

			// Loops over a snapshot array, so listeners that add or remove entities during the
			// callback do not disturb the loop.
			MetaEntity[] cachedEntities = _listenerGroup.GetEntities();

			for (int i = 0; i < cachedEntities.Length; i++)
			{
				MetaEntity cachedEntity = cachedEntities[i];
				cachedEntity.networkStatusListener.listener.NetworkStatusChanged(network);
			}
		}
	}
}
