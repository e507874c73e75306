/*
 * Fills one team's league id, name, points and stars in a match status frame, choosing my team or
 * the opponent by IsMyTeamFrame. Inject registers it as a match-status listener and draws it once
 * straight away. After that it redraws only when a status change reports being in battle.
 */
using TMPro;
using UnityEngine;
using Zalvevex.Http;
using Zalvevex.Common;
using Zenject;
using Entitas;

namespace Zalvevex.Matches.Ui
{
	public class TeamStatusFrame : MonoBehaviour, IMatchStatusListener
	{
		public bool IsMyTeamFrame;

		public TextMeshProUGUI _leagueIdText;
		public TextMeshProUGUI _teamNameText;
		public TextMeshProUGUI _pointsText;
		public StarsFrame _starsFrame;

		[Inject]
		CurrentMatchStatusService _matchesService;

		[Inject]
		void Inject(Contexts contexts)
		{
			contexts.meta.CreateEntity().AddMatchStatusListener(this);
			SetView();
		}

		public void MatchStatusChanged(bool isInBattle)
		{
			if (isInBattle)
			{
				SetView();
			}
		}

		private void SetView()
		{ 

			TeamScore teamScore = IsMyTeamFrame ? _matchesService.MyTeamScore : _matchesService.OpponentTeamScore;

			// A missing score leaves the previously shown texts and stars untouched.
			if (teamScore != null)
			{
				SetLeagueId(teamScore);
				SetTeamName(teamScore);
				SetPoints(teamScore);
				_starsFrame.Set(teamScore.Stars, teamScore.MaxStars);
			}
			
		}

		private void SetLeagueId(TeamScore teamScore)
		{
			_leagueIdText.SetText("{0}", teamScore.LeagueId);
		}

		private void SetTeamName(TeamScore teamScore)
		{
			_teamNameText.text = teamScore.TeamName;
		}

		private void SetPoints(TeamScore teamScore)
		{
			// Appends the sprite tag named Point after the number.
			_pointsText.SetText("{0}<sprite name=\"Point\">", teamScore.Score);
		}
	}
}
