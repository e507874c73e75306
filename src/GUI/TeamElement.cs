using Zalvevex.Common;
using Zalvevex.Common.GUI;
using Zalvevex.Http;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Zenject;

namespace Zalvevex.GUI
{
    /// <summary>
    /// One team offered to join: its name, league and stars. A tap joins it; a joined team is taken
    /// in as a created one is: the user's team fields, the team refresh and the one-time join
    /// reward once the message is closed.
    /// </summary>
    public class TeamElement : ScrolledListElement<Team>
    {
        public const string TEAM_JOINING_OK_CODE = "team_joining_ok";
        public const string TEAM_JOINING_ERROR_CODE = "team_joining_error";

        [SerializeField] protected Text _teamName;
        [SerializeField] protected TextMeshProUGUI _leagueId;
        [SerializeField] protected TextMeshProUGUI _stars;

        [Inject]
        private TeamsService _teamsService;

        public override void SetData(Team team, Transform parentTransform)
        {
            base.SetData(team, parentTransform);
            _teamName.text = team.Name;
            _leagueId.text = team.LeagueId.ToString();
            _stars.text = team.Stars.ToString();
        }

        public override void Click()
        {
            WaitPanel.Instance.Show(false);
            Manager<TeamService>.Instance.JoinTeam(DataCache.TeamId, JoinTeamCallback);
        }

        private void JoinTeamCallback(string error, Team result)
        {
            WaitPanel.Instance.Hide();
            if (string.IsNullOrEmpty(error))
            {
                Manager<UserManager>.Instance.TeamUserUpdate(result);
                Manager<TeamManager>.Instance.RefreshUserTeam();
                ModalManager.PushWindow().Show(
                    ModalWindowParams.Default
                        .SetContent(string.Format(LocalizationManager.GetLocalizedText(TEAM_JOINING_OK_CODE), result.Name))
                        .SetOnClose(_teamsService.TeamJoined),
                    new ButtonSetUp(LocalizationManager.GetLocalizedText(TeamManager.OK_CODE)));
            }
            else
            {
                // A server error code is looked up under the prefix, the raw code where no text exists.
                string errorMsg = LocalizationManager.GetLocalizedText(TeamManager.SERVER_ERROR_PREFIX_CODE + error, error);
                ModalManager.PushWindow().Show(
                    ModalWindowParams.Default.SetContent(string.Format(LocalizationManager.GetLocalizedText(TEAM_JOINING_ERROR_CODE), errorMsg)),
                    new ButtonSetUp(LocalizationManager.GetLocalizedText(TeamManager.OK_CODE)));
            }
        }
    }
}
