/*
 * Groups the match ui systems into one injectable feature named MatchesUi, and they run in the
 * order they are added.
 */
using Entitas;
namespace Zalvevex.Matches
{
	public class MatchesUiSystem : InjectableFeature
	{
		public MatchesUiSystem(Contexts contexts, GameConfig config) : base("MatchesUi")
		{
			Add(new RoundEndMatchesUpdateSystem(contexts));
			Add(new JoinTeamButtonSystem(contexts, config));
			Add(new MatchStatusFrameSystem(contexts));
			Add(new MatchesUpdatedSystem(contexts));
		}
	}
}
