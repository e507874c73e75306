/*
 * Team-finding view for users without a team, grouping random and friends' team lists, the find
 * and create forms and a social connect button. Refresh fills and shows these parts or hides them,
 * and controls this view's own visibility.
 */
using UnityEngine;
using Zenject;
using Zalvevex.Common;
using Zalvevex.Matches;

namespace Zalvevex.GUI
{
	public class LeagueUserNotInTeam : MonoBehaviour
	{
		[SerializeField]
		protected TeamJoinScrollList _randomTeams;
		[SerializeField]
		protected TeamJoinScrollList _friendsTeams;
		[SerializeField]
		protected FindTeamPanel _findTeam;
		[SerializeField]
		protected CreateTeamPanel _createTeam;
		[SerializeField]
		protected SocialPanelConnectToFacebookButton _fbButton;

		UiContext _uiContext;

		[Inject]
		TeamHelperService _teamService;

		/// <summary>
		/// Contents follow the injected service's IsInTeam, while the object's visibility follows
		/// the inTeam argument.
		/// </summary>
		public void Refresh(bool inTeam)
		{
			if (!_teamService.IsInTeam)
			{
				_randomTeams.Show();
				_friendsTeams.Show();
				_findTeam.Show();
				_createTeam.Show();
				_randomTeams.LoadView();
				_friendsTeams.LoadView();
				_findTeam.LoadView();
				_createTeam.LoadView();
				_fbButton.Open();
				// The scroll rect is enabled only while the not-in-team contents are shown.
				GetComponent<UnityEngine.UI.ScrollRect>().enabled = true;
			}
			else
			{
				_randomTeams.Hide();
				_friendsTeams.Hide();
				_findTeam.Hide();
				_createTeam.Hide();
				_fbButton.Hide();
				GetComponent<UnityEngine.UI.ScrollRect>().enabled = false;
			}

			gameObject.SetActive(!inTeam);
		}
	}
}
