/*
 * Shows a queued round-start talking-head message when the round becomes Idle. It searches the
 * TalkingHeadRequest group for the first request tagged RoundStart, shows it through
 * TalkingHeadManager, marks that request for destruction and sets the unique TalkingHeadDisplayed
 * flag. The close callback clears the flag again.
 */
using Entitas;

namespace Zalvevex.TalkingHead {
	public class ShowRoundStartMessageSystem : ReactiveSystem<MetaEntity> {
		private readonly IGroup<MetaEntity> _messageGroup;
		private readonly Contexts _contexts;

		public ShowRoundStartMessageSystem(Contexts contexts) : base(contexts.meta) {
			_messageGroup = contexts.meta.GetGroup(MetaMatcher.TalkingHeadRequest);
			_contexts = contexts;
		}
		
		protected override ICollector<MetaEntity> GetTrigger(IContext<MetaEntity> context) {
			return context.CreateCollector(MetaMatcher.RoundState);
		}
		protected override bool Filter(MetaEntity entity) {
			return entity.hasRoundState && entity.roundState.value == RoundState.Idle;
		}

		protected override void Execute(System.Collections.Generic.List<MetaEntity> entities) {
			// Only one request is shown per Idle transition. Other round-start requests stay in
			// the group for later rounds.
			MetaEntity request = FindRequest();

			if (request == null) return;

			TalkingHeadManager.ShowFormatted(request.talkingHeadRequest.message, CloseCallback, 0, true);
			
			// Marking the request with flagDestroy instead of destroying it keeps it out of this
			// group's results once it is removed, so it is not shown twice.
			request.flagDestroy = true;
			_contexts.meta.isTalkingHeadDisplayed = true;
		}

		/// <summary>
		/// Returns the first request in group order whose event is RoundStart, or null when there
		/// is none.
		/// </summary>
		protected MetaEntity FindRequest() {
			MetaEntity[] requests = _messageGroup.GetEntities();

			foreach (var request in requests) {
				if (request.talkingHeadRequest.messageEvent == TalkingHeadEvent.RoundStart) {
					return request;
				}
			}

			return null;
		}

		protected void CloseCallback() {
			_contexts.meta.isTalkingHeadDisplayed = false;
		}
	}
}
