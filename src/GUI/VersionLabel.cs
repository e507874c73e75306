/*
 * Shows Application.version inside the localized "Version" format and redraws on language change.
 */
using Zalvevex.Common;
using TMPro;
using UnityEngine;

namespace Zalvevex.GUI {
	public class VersionLabel : MonoBehaviour, IGameRestart {
		private TextMeshProUGUI _text;
		private bool _initialized = false;

		private void Start() {
			if(!_initialized) {
				_text = GetComponent<TextMeshProUGUI>();
				LocalizationManager.OnLanguageChange += Refresh;
				_initialized = true;
			}
			Refresh();
		}

		private void Awake() {
			// Calling Start from Awake fills the text early; _initialized stops Unity's own later
			// Start call from subscribing a second time.
			Start();
		}

		public void OnGameRestart() {
			LocalizationManager.OnLanguageChange -= Refresh;
		}

		private void Refresh() {
			_text.text = string.Format(LocalizationManager.GetLocalizedText("Version"),Application.version);
		}
	}
}
