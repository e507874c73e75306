/*
 * Bundles the team systems into one injectable feature.
 */
using Entitas;
using Zalvevex.Common;

namespace Zalvevex
{
	public class TeamsSystem : InjectableFeature
	{
		public TeamsSystem(Contexts contexts, GameConfig config)
		{
			Add(new RefreshTeamViewSystem(contexts));

			// The start system loads reward availability during initialization, before the give
			// system filters on it.
			Add(new TeamJoinRewardStartSystem(contexts));
			Add(new TeamJoinRewardGiveSystem(contexts, config));
			Add(new TeamJoinShowRewardViewSystem(contexts));
		}
	}
}
