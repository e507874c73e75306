/*
 * Keeps the per-round trick history in RoundInfoService. The constructor subscribes to
 * RoundManager's static TrickMade and TrickFailed signals, and every made or missed trick is
 * appended as a history element. When the round state becomes Idle, the history is reset so it
 * covers only the coming round.
 */
using System.Collections.Generic;
using Entitas;
using Zenject;

namespace Zalvevex.Stats.TrickHistory {
	public class CollectTrickHistorySystem : ReactiveSystem<MetaEntity> {
		readonly Contexts _contexts;
		RoundInfoService _historyService;

		public CollectTrickHistorySystem(Contexts contexts) : base(contexts.meta) {
			// The handlers are registered at construction, before Zenject calls Inject, so
			// _historyService must be injected before any trick signal fires.
			RoundManager.TrickMade.Add(HandleTrickMade);
			RoundManager.TrickFailed.Add(HandleTrickMissed);

			_contexts = contexts;
		}

		[Inject]
		public void Inject(RoundInfoService historyService) {
			_historyService = historyService;
		}

		protected override ICollector<MetaEntity> GetTrigger(IContext<MetaEntity> context) {
			return context.CreateCollector(MetaMatcher.RoundState);
		}

		protected override bool Filter(MetaEntity entity) {
			// Only the transition to Idle clears the history; other state changes pass through
			// untouched.
			return entity.hasRoundState && entity.roundState.value == RoundState.Idle;
		}

		protected override void Execute(List<MetaEntity> entities) {
			_historyService.ResetHistory();
		}

		/// <summary>
		/// Missed tricks use the same TrickMadeData type and are stored in the same history as made
		/// ones.
		/// </summary>
		private void HandleTrickMissed(RoundManager.TrickMadeData data) {
			_historyService.AddHistoryElement(data);
		}

		private void HandleTrickMade(RoundManager.TrickMadeData data) {
			_historyService.AddHistoryElement(data);
		}
	}
}
