/*
 * Abstract base that mirrors EnterGameStateSystem for leaving a state: when GameState is added or
 * replaced and its previous value equals the constructor's state, OnExit receives the new current
 * state. A SetState to the state already current fires both the exit and the enter for it.
 */
using System.Collections.Generic;
using Entitas;
namespace Zalvevex
{
	public abstract class ExitGameStateSystem : ReactiveSystem<MetaEntity>
	{
		GameState _state;

		protected abstract void OnExit(GameState current);
		
		public ExitGameStateSystem(Contexts contexts, GameState state) : base(contexts.meta)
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
				&& entity.gameState.previous == _state;
		}

		protected override void Execute(System.Collections.Generic.List<MetaEntity> entities)
		{
			var entity = entities.SingleEntity();
			OnExit(entity.gameState.current);
		}
	}
}
