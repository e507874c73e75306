/*
 * Social tab that refreshes its data on request. The Inject method, called by Zenject, registers
 * this panel on a new UI entity through AddUpdatePanels. Refresh updates the team, match scores
 * and matches UI, then marks a friends-list update as pending in the meta context.
 */
using Zalvevex.Common.GUI;
using Zalvevex.Common;
using Zalvevex.Matches;
using Zalvevex.SocialSystems.Facebook;
using Zenject;

namespace Zalvevex.Socials.GUI
{
    public class SocialTabPanel : TabPanel, IView, IFrameView
    {
        [Inject]
        private MatchesUIService _service;
        [Inject]
        private RefreshScoreService _refresh;
        [Inject]
        private TeamHelperService _teamService;

        private Contexts _contexts;

        [Inject]
        public void Inject(Contexts contexts)
        {
            _contexts = contexts;
            _contexts.ui.CreateEntity().AddUpdatePanels(this);
        }

        public void Refresh()
        {
            _teamService.UpdateTeam();
            _refresh.RefreshMatchScores();
            _service.UpdateMachesUI(true);
            _contexts.meta.ReplaceRequestFriendsListUpdate(RequestState.Pending);
        }
    }
}
