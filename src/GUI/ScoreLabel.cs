/*
 * Shows the round score as a label that fades in when a round starts, fades out when it finishes
 * and updates on each trick. It tints to frenzyColor at frenzy level 1 and returns to white when
 * frenzy drops below 1 during a running round.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;

namespace Zalvevex.GUI {
	public class ScoreLabel : MonoBehaviour, IGameRestart {
		public Color frenzyColor;

		protected TextMeshProUGUI _text;
		protected Tween _fadeTween;

		protected char[] _buffer;
		protected const int _bufferSize = 10;

		private void Start() {
			_text   = GetComponent<TextMeshProUGUI>();
			_buffer = new char[_bufferSize];
			_text.text = "0";
			_text.alpha = 0;
			// One paused, non-auto-killed tween (alpha to 1 over 0.2s) is reused: Restart fades
			// the label in at stage start and PlayBackwards fades it out at stage finish.
			_fadeTween = DOTween.To(() => _text.alpha, (x) => _text.alpha = x, 1, 0.2f).SetAutoKill(false).Pause();


			RoundManager.TrickMade.Add(OnTricksMadeChanged);
			RoundManager.Started.Add(OnStageStart);
			RoundManager.Finished.Add(OnStageFinished);
			FocusManager.FrenzyLevelDropped.Add(HandleFrenzyDrop);
			FocusManager.FrenzyLevelIncreased.Add(HandleFrenzyIncrease);
		}

		public void OnGameRestart() {
			RoundManager.TrickMade.Remove(OnTricksMadeChanged);
			RoundManager.Started.Remove(OnStageStart);
			RoundManager.Finished.Remove(OnStageFinished);
			FocusManager.FrenzyLevelDropped.Remove(HandleFrenzyDrop);
			FocusManager.FrenzyLevelIncreased.Remove(HandleFrenzyIncrease);
		}

		private void OnStageFinished() {
			_fadeTween.PlayBackwards();
		}

		private void HandleFrenzyIncrease() {
			// Testing for exactly 1 starts the color tween only on the first frenzy step, not on
			// later increases.
			if(FocusManager.FrenzyLevel == 1) {
				DOTween.To(() => _text.color, (x) => _text.color = x, frenzyColor, 0.3f);
			}
		}

		private void HandleFrenzyDrop() {
			if(!RoundManager.IsRunning) {
				return;
			}
			if(FocusManager.FrenzyLevel < 1) {
				DOTween.To(() => _text.color, (x) => _text.color = x, Color.white, 0.3f);
			}
		}

		private void OnEnable() {
			// On the first activation OnEnable runs before Start, while _text is still null.
			if(_text == null) {
				return;
			}
			SetValue(0);
		}

		private void OnStageStart() {
			_text.color = new Color(1f, 1f, 1f, 0f);
			_fadeTween.Restart(true);
			SetValue(0);
		}

		private void OnTricksMadeChanged(RoundManager.TrickMadeData data) {
			// The event payload is ignored; the score is read from RoundManager and truncated to
			// int.
			SetValue((int) RoundManager.Score);
		}

		private void OnDestroy() {
			RoundManager.TrickMade.Remove(OnTricksMadeChanged);
			RoundManager.Started.Remove(OnStageStart);
		}

		private void SetValue(int score) {
			_text.SetText(score.ToString());
		}
	}
}
