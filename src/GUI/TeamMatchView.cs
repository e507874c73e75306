/*
 * Shows two teams' names and scores and sets a slider to the first team's percentage share of
 * their combined score.
 */
using System;
using Zalvevex.Common;
using Zalvevex.Http;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Zalvevex.GUI
{
	public class TeamMatchView : MonoBehaviour
	{
		[SerializeField] protected Text[] _teamsName;
		[SerializeField] protected Text[] _teamsScore;
		[SerializeField] protected Slider _slider;
		public void LoadView(TeamScore[] scores)
		{
			if (scores.Length > 0)
			{
				for (int i = 0; i < scores.Length; i++)
				{
					_teamsName[i].text = scores[i].TeamName;
					_teamsScore[i].text = scores[i].Score.ToString();
				}

				// Scores are parsed back from the text fields, so two score fields must exist;
				// scores of 30 and 10 give 75, and two zeros give 50.
				var score1 = Convert.ToInt32(_teamsScore[0].text);
				var score2 = Convert.ToInt32(_teamsScore[1].text);
				
				_slider.value = (score1 + score2) != 0 ? (float)score1 / (float)(score1 + score2) * 100 : 50f;
				
				this.Show();	
			}
		}
	}
}
