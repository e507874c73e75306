/*
 * Initialize system in the network feature that stores the contexts and does nothing at start-up.
 */
using Entitas;
using Zalvevex.Network;

namespace Zalvevex.Network
{
	public class InitNetworkStatusSystem : IInitializeSystem
    {
		private Contexts _contexts;
		public InitNetworkStatusSystem(Contexts contexts)
        {
			_contexts = contexts;
		}

		public void Initialize()
		{
		}
	}
}
