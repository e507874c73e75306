/*
 * Announces a finished match through its animation and, on a win, queues the awards earned for it.
 */
using Zalvevex.Common;
using Zalvevex.Http;
using UnityEngine;

namespace Zalvevex
{
	[System.Serializable]
	public class MatchAlert : Alert
	{
		[SerializeField]
		protected Match _match;

		[SerializeField]
		protected string _myTeamName;

		[SerializeField]
		protected long _userId;

		public MatchAlert(long userId, string teamName, Match match)
		{
			_match = match;
			_myTeamName = teamName;
			_userId = userId;
		}

		public override void Show(System.Action completed = null)
		{
			// A match with no teams skips both the animation and the award and only calls
			// completed.
			if (_match != null && _match.Teams != null && _match.Teams.Length > 0)
			{
				SplashAnimation<MatchAlert>.CreateAndStart<MatchAlertAnimation>(ShrekinhioAlertManager.Instance.matchAlertAnimation, this, () =>
				{
					ClaimAward(completed);
				});
			}
			else if (completed != null)
			{
				completed.Invoke();
			}
		}

		private void ClaimAward(System.Action completed = null)
		{
			if (IsWin)
			{
				// Awards are computed from this team's record in the match and pushed to the alert
				// queue rather than shown right away.
				var awardList = MatchAwardManager.DetermineMatchAward(IsWin, _userId, _match.MyTeamRecord(_myTeamName));
				Manager<AlertManager>.Instance.PushAlerts(awardList);
			}

			if (completed != null)
			{
				completed.Invoke();
			}
		}

		public string TeamName { get { return _myTeamName; } }
		public Match Match { get { return _match; } }
		/// <summary>
		/// A win means the winner name equals this team's name, or no winner is named and this
		/// team's score is nonzero. First throws if the team is not in the list.
		/// </summary>
		public bool IsWin { get { return _match.WinnerName == _myTeamName ||
					(_match.WinnerName == string.Empty
						&& System.Linq.Enumerable.First(_match.Teams, t => t.TeamName == _myTeamName).Score != 0);
			} }
	}
}
