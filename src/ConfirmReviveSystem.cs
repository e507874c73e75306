/*
 * When the meta revive state is set to Confirmed, fades the ball back in, moves the revive state
 * to Countdown with the configured duration and schedules when focus starts dropping.
 */
using System.Collections.Generic;
using Entitas;
using Zalvevex.Common;

namespace Zalvevex {
	public class ConfirmReviveSystem: ReactiveSystem<MetaEntity> {
		private Contexts _contexts;
		private GameConfig _config;

		public ConfirmReviveSystem(Contexts contexts, GameConfig config) : base(contexts.meta) {
			_contexts = contexts;
			_config = config;
		}

		protected override ICollector<MetaEntity> GetTrigger(IContext<MetaEntity> context) {
			return context.CreateCollector(MetaMatcher.ReviveState.Added());
		}

		protected override bool Filter(MetaEntity entity) {
			return entity.hasReviveState && entity.reviveState.current == ReviveState.Confirmed;
		}

		protected override void Execute(List<MetaEntity> entities) {
			BallController.Instance.FadeIn();
			_contexts.meta.ReplaceReviveState(ReviveState.Countdown);
			_contexts.meta.ReplaceReviveCountdown(_config.reviveConfig.countdownDuration);
			// Focus drop starts after the countdown plus a delay, in Unity game time; e.g. at time
			// 10 with a countdown of 3 and a delay of 1, it starts at 14.
			Manager<FocusManager>.Instance.SetFocusDropStart(UnityEngine.Time.time + _config.reviveConfig.countdownDuration + _config.reviveConfig.focusDropDelay);
		}
	}
}
