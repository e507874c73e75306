/*
 * Abstract base for systems that run code when a given game state is entered. It reacts whenever
 * the meta GameState component is added or replaced. When the new current state equals the state
 * given to the constructor, it calls OnEnter with the previous state.
 */
using System.Collections.Generic;
using Entitas;

namespace Zalvevex
{
	public abstract class EnterGameStateSystem : ReactiveSystem<MetaEntity>
	{
		GameState _state;

		protected abstract void OnEnter(GameState previous);
		
		public EnterGameStateSystem(Contexts contexts, GameState state) : base(contexts.meta)
		{
			_state = state;
		}

		protected override ICollector<MetaEntity> GetTrigger(IContext<MetaEntity> context)
		{
			return context.CreateCollector(MetaMatcher.GameState.Added());
		}

		protected override bool Filter(MetaEntity entity)
		{
			return entity.hasGameState 
				&& entity.gameState.current == _state;
		}

		protected override void Execute(System.Collections.Generic.List<MetaEntity> entities)
		{
			var entity = entities.SingleEntity();
			OnEnter(entity.gameState.previous);
		}
	}
}
