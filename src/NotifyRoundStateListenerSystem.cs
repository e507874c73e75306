/*
 * Pushes each round-state change to every entity that holds a round-state listener. The collector
 * picks up the entity whose round state was set, and Execute hands its value to each listener in
 * the group.
 */
using System.Collections.Generic;
using Entitas;

namespace Zalvevex
{
	public class NotifyRoundStateListenerSystem: ReactiveSystem<MetaEntity>
	{
		IGroup<MetaEntity> _listeners;

		public NotifyRoundStateListenerSystem (Contexts contexts) : base(contexts.meta)
		{
			_listeners = contexts.meta.GetGroup (MetaMatcher.RoundStateListener);
		}

		protected override ICollector<MetaEntity> GetTrigger(IContext<MetaEntity> context)
		{
			return context.CreateCollector (MetaMatcher.RoundState.Added ());
		}

		protected override bool Filter(MetaEntity entity)
		{
			return entity.hasRoundState;
		}

		protected override void Execute(List<MetaEntity> entities)
		{
			// SingleEntity expects exactly one collected entity, so the round state must live on a
			// single entity.
			var keyEntity = entities.SingleEntity ();
			var roundStateListeners = _listeners.GetEntities ();

			foreach (var roundStateListener in roundStateListeners)
			{
				roundStateListener.roundStateListener.listener.RoundStateChanged (keyEntity.roundState.value);
			}
		}
	}
}
