/*
 * At startup sets the round state to None, using Replace so it works whether or not the component
 * already exists.
 */
using Entitas;

namespace Zalvevex
{
	public class InitRoundStateSystem: IInitializeSystem
	{
		Contexts _contexts;

		public InitRoundStateSystem(Contexts contexts)
		{
			_contexts = contexts;
		}

		public void Initialize()
		{
			_contexts.meta.ReplaceRoundState(RoundState.None);
		}
	}
}
