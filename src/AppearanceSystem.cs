/*
 * On system initialization, calls Init on the AppearanceManager instance; the constructor
 * arguments are not used.
 */
using Entitas;
using Zalvevex.Common;

namespace Zalvevex
{
	public class AppearanceSystem : IInitializeSystem
	{
		public AppearanceSystem(Contexts contexts, GameConfig config)
		{
		}

		public void Initialize()
		{
			Manager<AppearanceManager>.Instance.Init();
		}
	}
}
