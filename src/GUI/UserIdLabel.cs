/*
 * Shows the logged-in user's id inserted into the localized "player_id" format, refreshing on user
 * updates and language changes. While nobody is logged in, the text is left as it was.
 */
using Zalvevex.Common;
using TMPro;
using UnityEngine;

namespace Zalvevex.GUI {
	public class UserIdLabel : MonoBehaviour, IGameRestart {
		private TextMeshProUGUI _text;

		private void OnEnable() {
			_text      = GetComponent<TextMeshProUGUI>();
			Manager<UserManager>.Instance.UserUpdated += SetID;
			LocalizationManager.OnLanguageChange += SetID;
			SetID();
		}

		public void OnGameRestart() {
			Manager<UserManager>.Instance.UserUpdated -= SetID;
			LocalizationManager.OnLanguageChange -= SetID;
		}

		private void SetID() {
			if(Manager<UserManager>.Instance.IsLoggedIn) {
				_text.text = string.Format(LocalizationManager.GetLocalizedText("player_id"),
				                           Manager<UserManager>.Instance.LoggedUser.UserId);
			}
		}
	}
}
