/*
 * Reacts to each new current network status. When the internet is unavailable, it asks the ui to
 * show the retry-login popup by creating a flagged ui entity.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;
using Zalvevex.Network;

namespace Zalvevex.Network
{
	public class NotifyLostNetworkSystem : ReactiveSystem<MetaEntity>
	{
		private Contexts _contexts;
		private IGroup<MetaEntity> _listenerGroup;

		public NotifyLostNetworkSystem(Contexts contexts) : base(contexts.meta)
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

			if (!network.InternetConnectionAvailable)
			{
				// A new ui entity is created for each offline status received.
				Contexts.sharedInstance.ui.CreateEntity().isShowRetryLoginPopup = true;
				return;
			}
		}
	}
}
