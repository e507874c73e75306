/*
 * Gives injected callers a way to ask the shared MatchManager for match results. MatchManager
 * holds the latest result that CurrentMatchStatusService reads.
 */
using Zalvevex;
using Zalvevex.Common;
using Zalvevex.Http;
using Zenject;

namespace Zalvevex.Matches
{
    public class RefreshScoreService
    {
        Contexts _contexts;

        [Inject]
        void Inject(Contexts contexts)
        {
            _contexts = contexts;
        }

        public void RefreshMatchScores()
        {
            Zalvevex.Common.Manager<MatchManager>.Instance.GetMatchResults();
        }
    }
}
