/*
 * At startup sets the unique round-finished event queue on the meta context to a new
 * EventChainQueue.
 */
using Entitas;
using Zalvevex.Common;

namespace Zalvevex
{
	public class InitRoundFinishedEventQueueSystem: IInitializeSystem
	{
		readonly Contexts _contexts;

		public InitRoundFinishedEventQueueSystem(Contexts contexts)
		{
			_contexts = contexts;
		}

		public void Initialize()
		{
			_contexts.meta.SetRoundFinishedEventQueue(new EventChainQueue());
		}
	}
}
