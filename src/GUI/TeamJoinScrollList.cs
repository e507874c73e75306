/*
 * Fills a scrolled list of teams from one of three sources chosen by TeamsSource: the team
 * manager's cached friends' teams, a batch of proposals requested from the team manager, or a name
 * search through the team service. LoadView picks the source, and each loader ends in LoadTeams,
 * which shows the no-teams panel for null or empty input and otherwise hands the teams to the base
 * list. The view reloads itself whenever the team manager raises TeamsCacheUpdated, from Awake
 * until OnGameRestart unsubscribes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zalvevex.Common;
using Zalvevex.Common.GUI;
using Zalvevex.Http;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace Zalvevex.GUI
{

    public class TeamJoinScrollList : ScrolledList<Team, TeamElement>, IGameRestart
    {
        [SerializeField] protected LoadingIndicator _loadingIndicator;
        [SerializeField] protected Transform _noTeamsPanel;
        [SerializeField] protected Transform _errorPanel;
        [SerializeField] protected Transform _moreTeamsPanel;
        [SerializeField] protected InputField _teamName;
        
        public TeamsSourceType TeamsSource;
        /// <summary>
        /// Cap on how many teams are shown; a search asks for one more than this to learn whether
        /// further matches exist.
        /// </summary>
        public int TeamProposalsCount = 3;

        protected override void Awake()
        {
            base.Awake();
            // Every cache update reloads whichever source is selected, so with Random it also
            // requests a fresh set of proposals.
            Manager<TeamManager>.Instance.TeamsCacheUpdated += LoadView; 
        }

        public void OnGameRestart()
        {
            Manager<TeamManager>.Instance.TeamsCacheUpdated -= LoadView; 
        }

        public  void LoadView()
        {
            switch ( TeamsSource )
            {
                case TeamsSourceType.Friends :
                    _loadingIndicator.Off();
                    LoadFriendsTeams();
                    break;
                case TeamsSourceType.Random :
                    _loadingIndicator.Off();
                    LoadRandomTeams();
                    break;
                case TeamsSourceType.SearchResults :
                    LoadSearchTeams();
                    break;
            }
        }
        
        private void LoadRandomTeams()
        {
            // The error argument is ignored, and whatever teams arrive, including null, go to
            // LoadTeams.
            Manager<TeamManager>.Instance.GetTeamProposals(TeamProposalsCount, (error, teams) => { this.LoadTeams(teams);});
        }
        private void LoadFriendsTeams()
        {
            if (Manager<TeamManager>.Instance.TeamsDataCache == null 
                || Manager<TeamManager>.Instance.TeamsDataCache.Count == 0)
            {
                _noTeamsPanel.Show();
            }
            else
            {
                _noTeamsPanel.Hide();
                this.LoadTeams(Manager<TeamManager>.Instance.TeamsDataCache);
            }
        }
        private void LoadSearchTeams()
        {
            _noTeamsPanel.Hide();
            _errorPanel.Hide();
            _moreTeamsPanel.Hide();
            
            LoadView(null);
            
            // The indicator stays on until the search callback turns it off, whether the search
            // succeeds or not.
            _loadingIndicator.On();
            
            Manager<TeamService>.Instance.FindTeams(
                    _teamName.text, 
                    TeamProposalsCount + 1,
                    (err, res) =>
                    {
                        _loadingIndicator.Off();
                        
                        if (string.IsNullOrEmpty(err) && res.Results != null)
                        {
                            var itemsCount = res.Results.Length;
                    
                            // With TeamProposalsCount 3 the search asks for 4; if 4 come back, the
                            // more-teams panel is shown and only the first 3 are listed, while 2
                            // results are listed as they are.
                            if(itemsCount == TeamProposalsCount + 1)
                            {
                                _moreTeamsPanel.Show();
                                itemsCount = TeamProposalsCount;
                            }
                    
                            if (itemsCount == 0)
                            {
                                _noTeamsPanel.Show();
                            }
                            else
                            {
                                LoadTeams(res.Results.Take(itemsCount));
                            }
                            
                        }
                        else
                        {
                            // A non-empty error string and missing Results both end here.
                            _errorPanel.Show();
                        }
                    });
            
        }

        private void LoadTeams( IEnumerable<Team> teams )
        {
            if (teams == null)
            {
                _noTeamsPanel.Show();
            }
            else if ( teams.Count() == 0 )
            {
                _noTeamsPanel.Show();
            }
            else
            {
                _noTeamsPanel.Hide();
                LoadView(teams); 
            }
            
        }
    }

    
}
