/*
 * Flashes a child Text each time a trick scores Perfect, while this object is enabled.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Zalvevex {
	public class PerfectLabel : MonoBehaviour {
		private Sequence _sequence;
		private Text     _label;

		private void Awake() {
			_label       = GetComponentInChildren<Text>();
			_label.color = new Color(_label.color.r, _label.color.g, _label.color.b, 0);

			// Builds a reusable 0.6s sequence: a 0.25s fade in, a 0.1s hold and a 0.25s fade out.
			// It is kept alive and paused so Restart replays it from the start, even mid-play.
			_sequence = DOTween.Sequence();
			_sequence.Append(_label.DOFade(1, 0.25f));
			_sequence.AppendInterval(0.1f);
			_sequence.Append(_label.DOFade(0, 0.25f));
			_sequence.SetAutoKill(false).Pause();
		}

		private void OnEnable() {
			RoundManager.TrickMade.Add(HandleTrickMade);
		}

		private void OnDisable() {
			RoundManager.TrickMade.Remove(HandleTrickMade);
		}

		private void HandleTrickMade(RoundManager.TrickMadeData data) {
			if(data.score == TrickScore.Perfect) {
				_sequence.Restart(true);
			}
		}
	}
}
