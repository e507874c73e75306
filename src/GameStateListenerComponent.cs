/*
 * Meta listener holder; its primary index allows one entity per listener.
 */
using Entitas.CodeGeneration.Attributes;

namespace Zalvevex
{
	[Meta]
	public class GameStateListenerComponent : Entitas.IComponent
	{
	    [PrimaryEntityIndex]
		public IGameStateListener listener;
	}
}
