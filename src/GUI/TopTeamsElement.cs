/*
 * Renders one row of a top-teams table with the name, the position followed by a dot, the league
 * id and the stars, and highlights the row when it is the user's own team.
 */
using DG.Tweening.Plugins.Options;
using TMPro;
using Zalvevex.Common;
using Zalvevex.Common.GUI;
using Zalvevex.Http;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.UI;
using Zenject;

namespace Zalvevex.GUI
{
	public class TopTeamsElement : ScrolledListElement<Team>
	{
		[SerializeField] protected Text _teamName;
		[SerializeField] protected TextMeshProUGUI _place;
		[SerializeField] protected TextMeshProUGUI _leagueId;
		[SerializeField] protected TextMeshProUGUI _stars;
		[SerializeField] protected Image _greenRow;


		private void OnEnable()
		{
			// Before the first SetData there is no team to show, so enabling the row then does
			// nothing.
			if (DataCache == null)
			{
				return;
			}
			
			Refresh();
		}
		
		public override void SetData(Team team, Transform parentTransform)
		{
			base.SetData(team, parentTransform);
			Refresh();
		}

		private void Refresh()
		{
			_teamName.text = DataCache.Name;
			_place.text = DataCache.Position + ".";
			_leagueId.text = DataCache.LeagueId.ToString();
			_stars.text = DataCache.Stars.ToString();
			SetGreenRow();
			
			this.Show();
		}

		private void SetGreenRow()
		{
			// The user's team id is compared only when the team manager reports that the user is
			// in a team.
			if (Manager<TeamManager>.Instance.UserInTeam && DataCache.TeamId == Manager<TeamManager>.Instance.UserTeam.TeamId)
			{
				_greenRow.Show();
			}
			else
			{
				_greenRow.Hide();
			}
		}
	}
}
