/*
 * Starts a ping check whenever the check-network flag is added to the meta context. The flag stays
 * set while retries run and is cleared by the service's final result, so a new check can start
 * only after the previous one has finished.
 */
using Entitas;
using Zalvevex.Network;
using Zenject;

namespace Zalvevex.Network
{
	public class CheckNetworkStatusSystem : ReactiveSystem<MetaEntity>
	{
		private readonly Contexts _contexts;

		[Inject]
		CheckNetworkStatusService _networkService;

		public CheckNetworkStatusSystem(Contexts contexts) : base(contexts.meta)
		{
			_contexts = contexts;
		}

		protected override ICollector<MetaEntity> GetTrigger(IContext<MetaEntity> context)
		{
			return context.CreateCollector(MetaMatcher.CheckNetworkStatus);
		}

		protected override bool Filter(MetaEntity entity)
		{
			return entity.flagCheckNetworkStatus;
		}

		protected override void Execute(System.Collections.Generic.List<MetaEntity> entities)
		{
			_networkService.PingAndCheckConnection();
		}
	}
}
