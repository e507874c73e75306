/*
 * Wraps team queries for the matches systems. Team membership is read live from TeamManager on
 * each access. UpdateTeam asks TeamManager to refresh the user's team, and TeamStateUpdated raises
 * the meta TeamStateUpdate flag.
 */
using Messages.Commands;
using Zalvevex.Common;
using Zalvevex.Http;
using Zenject;

namespace Zalvevex.Matches
{
    public class TeamHelperService
    {
        Contexts _contexts;

        [Inject]
        void Inject(Contexts contexts)
        {
            _contexts = contexts;
        }
        public bool IsInTeam
        {
            get { return Manager<TeamManager>.Instance.UserInTeam; }
        }

        public void UpdateTeam()
        {
            Manager<TeamManager>.Instance.RefreshUserTeam();
        }

        public void TeamStateUpdated()
        {
            _contexts.meta.flagTeamStateUpdate = true;
        }
    }
}
