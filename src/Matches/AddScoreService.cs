/*
 * Forwards the score held by RoundManager to the shared MatchManager as a team score.
 * AddTeamScoreOnRoundEndSystem calls it when a round finishes.
 */
using Zalvevex;
using Zalvevex.Common;
using Zalvevex.Http;
using Zenject;

namespace Zalvevex.Matches
{
    public class AddScoreService
    {
        Contexts _contexts;

        [Inject]
        void Inject(Contexts contexts)
        {
            _contexts = contexts;
        }

        public void AddCurrentScoreForTeam()
        {
            Manager<MatchManager>.Instance.AddTeamScore(RoundManager.Score);
        }
    }
}
