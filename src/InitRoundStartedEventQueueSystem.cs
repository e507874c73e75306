/*
 * At startup sets the unique round-start event chain on the meta context to a new EventChainQueue.
 */
using Zalvevex.Common;
using Entitas;

namespace Zalvevex
{
	public class InitRoundStartedEventQueueSystem: IInitializeSystem
	{
		readonly Contexts _contexts;

		public InitRoundStartedEventQueueSystem(Contexts contexts)
		{
			_contexts = contexts;
		}

		public void Initialize()
		{
			_contexts.meta.SetRoundStartEventChain(new EventChainQueue());
		}
	}
}
