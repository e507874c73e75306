/*
 * Restores whether the team-join reward is still available, defaulting to true when nothing has
 * been stored, and holds the reward name as configuration.
 */
using Entitas;
using Zalvevex.Common;

namespace Zalvevex
{
	public class TeamJoinRewardStartSystem : IInitializeSystem
	{
		readonly Contexts _contexts;

		public TeamJoinRewardStartSystem(Contexts contexts) {
			_contexts = contexts;
		}

		public void Initialize() {
			_contexts.meta.flagTeamJoinedRewardAvailable = PersistentStorage.GetBool("tbs.teamJoinRewardAvailable", true);
		}
	}

  	/// <summary>
  	/// The reward name read by TeamJoinRewardGiveSystem.
  	/// </summary>
  	[System.Serializable]
  	public class TeamJoinRewardConfig {
		public string rewardName;
  	}
}
