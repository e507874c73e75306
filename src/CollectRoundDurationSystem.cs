/*
 * Measures how long a round lasts. It records Time.time when the round state becomes Idle, and
 * when the state becomes Stopped or Finished it writes the elapsed seconds into the unique
 * RoundDuration component. That component is later read when the round-end analytics columns are
 * built.
 */
using Entitas;
using UnityEngine;

namespace Zalvevex
{
	public class CollectRoundDurationSystem : ReactiveSystem<MetaEntity>
	{
		private readonly Contexts _contexts;

		/// <summary>
		/// Holds the Time.time of the last Idle transition. It starts at 0, so a round that never
		/// passed through Idle gets its duration measured from startup.
		/// </summary>
		private float _startTime;

		public CollectRoundDurationSystem(Contexts contexts) : base(contexts.meta)
		{
			_contexts = contexts;
			_startTime = 0f;
		}

		protected override ICollector<MetaEntity> GetTrigger(IContext<MetaEntity> context)
		{
			return context.CreateCollector(MetaMatcher.RoundState);
		}

		protected override bool Filter(MetaEntity entity)
		{
			return entity.hasRoundState;
		}

		protected override void Execute(System.Collections.Generic.List<MetaEntity> entities)
		{
			// SingleEntity throws unless exactly one entity was collected.
			RoundState roundState = entities.SingleEntity().roundState.value;

			if (roundState == RoundState.Idle) {
				_startTime = Time.time;
			}

			if (roundState == RoundState.Stopped || roundState == RoundState.Finished) {
				// Example: Idle at 12.0 s and Finished at 95.5 s gives a duration of 83.5.
				float duration = Time.time - _startTime;

				_contexts.meta.ReplaceRoundDuration(duration);
			}
		}
	}
}
