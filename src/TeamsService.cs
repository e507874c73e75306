/*
 * Gives other code a way to report that a team was joined.
 */
namespace Zalvevex {
	public class TeamsService {
		readonly Contexts _contexts;

		protected TeamsService(Contexts contexts) {
			_contexts = contexts;
		}

		public void TeamJoined() {
			// Setting the TeamJoined flag on a new entity triggers TeamJoinRewardGiveSystem.
			_contexts.meta.CreateEntity().flagTeamJoined = true;
		}
	}
}
