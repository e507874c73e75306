/*
 * Once the scene named "CoreLayer" is loaded, shows a random localized loading tip. Every
 * _tipShowTime seconds it swaps the tip with a 0.2s fade out and a 0.2s fade in.
 */
using System.Collections;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Zalvevex.Common;

namespace Zalvevex.GUI {
	public class TipButton : MonoBehaviour {
		private const int _tipCount = 19;

		private TextMeshProUGUI _text;
		private Tweener         _changeTween;

		private int _lastTip = -1;
		[SerializeField] protected float _tipShowTime = 5;

		private void OnEnable() {
			_text = GetComponent<TextMeshProUGUI>();
			_text.text = string.Empty;
			StartCoroutine(TipsRoutine());
		}

		private IEnumerator TipsRoutine() {
			yield return new WaitWhile(() => !SceneManager.GetSceneByName("CoreLayer").isLoaded);
			ChangeText();
			while(true) {
				yield return new WaitForSeconds(_tipShowTime);
				ShowRandomTip();
			}
		}

		public void ShowRandomTip() {
			DOTween.To(() => _text.alpha, (x) => _text.alpha = x, 0, 0.2f).SetEase(Ease.OutSine).OnComplete(() => {
				ChangeText();
				DOTween.To(() => _text.alpha, (x) => _text.alpha = x, 1, 0.2f).SetEase(Ease.OutSine);
			});
		}

		private void ChangeText() {
			// Random.Range with ints excludes the upper bound, giving keys loading_tip0 to
			// loading_tip18. A repeat of the last tip re-rolls, so the same tip never shows twice
			// in a row.
			int tip = Random.Range(0, _tipCount);
			if(_lastTip >= 0 && tip == _lastTip) {
				ChangeText();
				return;
			}
			_lastTip = tip;
			_text.text = LocalizationManager.GetLocalizedText("loading_tip" + tip);
		}
	}

}
