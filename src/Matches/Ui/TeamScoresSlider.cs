/*
 * Animates a slider showing my team's share of the combined match score. Inject registers the
 * component as a match-status listener and caches the Slider, so it must run before any status
 * change arrives. Each change into battle reads both scores, sets the range, resets the value to
 * zero and tweens to the end point.
 */
using DG.Tweening;
using DG.Tweening.Core;
using UnityEngine;
using UnityEngine.UI;
using Zalvevex.Http;
using Zenject;

namespace Zalvevex.Matches.Ui
{
	[RequireComponent(typeof(Slider))]
	public class TeamScoresSlider : MonoBehaviour, IMatchStatusListener
	{
		private Slider _slider;

		[Inject]
		CurrentMatchStatusService _matchesService;

		[Inject]
		void Inject(Contexts contexts)
		{
			contexts.meta.CreateEntity().AddMatchStatusListener(this);
			_slider = GetComponent<Slider>();
		}

		public void MatchStatusChanged(bool isInBattle)
		{
			if (isInBattle)
			{
				SetSlider();
			}
		}

		private void SetSlider()
		{
			int myScore = GetMyTeamScore();
			int opponentScore = GetOpponentTeamScore();

			float endValue = SetSliderValues(myScore, opponentScore);

			RunTween(endValue);
		}

		private int GetOpponentTeamScore()
		{
			TeamScore opponent = _matchesService.OpponentTeamScore;
			int score = opponent != null ? opponent.Score : 0;
			return score;
		}

		private int GetMyTeamScore()
		{
			TeamScore myTeam = _matchesService.MyTeamScore;
			int score = myTeam != null ? myTeam.Score : 0;
			return score;
		}

		private float SetSliderValues(int score1, int score2)
		{
			// Example: 3 to 0 gives max 3 and end 2.85, so a shutout stops just short of full; 3
			// to 2 gives max 5 and end 3; 0 to 0 gives max 2 and end 1, which is half way.
			bool zeroZeroscore = score1 == 0 && score2 == 0;
			_slider.maxValue = zeroZeroscore ? 2 : score1 + score2;
			float endValue = 1f;
			if (!zeroZeroscore)
			{
				endValue = (score2 == 0 ? 0.95f : 1f) * score1;
			}
			_slider.value = 0;
			return endValue;
		}

		private void RunTween(float endValue)
		{
			_slider.DOValue(endValue, 2f).SetEase(Ease.OutBounce);
		}

	}
}
