/*
 * Shows and enables a button labeled defaultText only when its listed requirements hold; otherwise
 * it hides and disables the button with a hint appended to the text. The check runs on enable and
 * on every user or team update.
 */
using System.Collections.Generic;
using Zalvevex.Common;
using UnityEngine;
using UnityEngine.UI;
using Zalvevex.GUI;
using TMPro;

namespace Zalvevex.UI {
	public class OpenEventPanelButton : MonoBehaviour, IGameRestart {
		public enum REQUIREMENT {
			LOG_IN,
			TEAM_EMPTY,
			TEAM_NONEMPTY,
			LOGGED_TO_FB
		}

		/// <summary>
		/// Only LOG_IN switches the checks on; without it, a logged-in user gets the button shown
		/// and the team and Facebook entries are never tested.
		/// </summary>
		public List<REQUIREMENT> requirements;

		public string defaultText;
		public bool useLocalization = false;

		private Button _button;
		private TextMeshProUGUI _buttonText;

		/// <summary>
		/// Subscribed once in Start and removed in OnGameRestart or OnDestroy, so disabling the object does
		/// not stop updates.
		/// </summary>
		private void Start() {
			Manager<UserManager>.Instance.UserUpdated += BeActive;
			Manager<TeamManager>.Instance.TeamUpdated += BeActive;
		}

		private void OnEnable() {
			_button = GetComponent<Button>();
			_buttonText = _button.GetComponentInChildren<TextMeshProUGUI>();
			BeActive();
		}

		public void OnGameRestart() {
			Manager<UserManager>.Instance.UserUpdated -= BeActive;
			Manager<TeamManager>.Instance.TeamUpdated -= BeActive;
		}

		private void OnDestroy() {
			// HasInstance guards the unsubscription so only managers that still exist are touched.
			if (Manager<UserManager>.HasInstance) Manager<UserManager>.Instance.UserUpdated -= BeActive;
			if (Manager<TeamManager>.HasInstance) Manager<TeamManager>.Instance.TeamUpdated -= BeActive;
		}

		/// <summary>
		/// When nobody is logged in and log-in is not required this returns before any check, so the
		/// button keeps whatever state it last had.
		/// </summary>
		private void BeActive() {
			if(!Manager<UserManager>.Instance.IsLoggedIn && !requirements.Contains(REQUIREMENT.LOG_IN)) {
				return;
			}
			// Checks run in a fixed order and the first failure wins. For example, with LOG_IN and
			// TEAM_NONEMPTY, a logged-in user with an empty TeamName gets defaultText plus " -
			// Please join team".
			if(requirements.Contains(REQUIREMENT.LOG_IN)) {
				if(!Manager<UserManager>.Instance.IsLoggedIn) {
					Set(false, defaultText + " - Please Sign Up");
					return;
				} else if(requirements.Contains(REQUIREMENT.TEAM_EMPTY) && !string.IsNullOrEmpty(Manager<UserManager>.Instance.LoggedUser.TeamName)) {
					Set(false, defaultText + " - Please leave team");
					return;
				} else if(requirements.Contains(REQUIREMENT.LOGGED_TO_FB) &&
				          string.IsNullOrEmpty(Manager<UserManager>.Instance.LoggedUser.FacebookId)) {
					Set(false, defaultText + " - connect to Facebook");
					return;
				} else if(requirements.Contains(REQUIREMENT.TEAM_NONEMPTY) && string.IsNullOrEmpty(Manager<UserManager>.Instance.LoggedUser.TeamName)) {
					Set(false, defaultText + " - Please join team");
					return;
				}
			}
			Set(true, defaultText);
		}

		private void Set(bool state, string text) {
			// If _button is still null, OnEnable is run to fetch the components; it also calls
			// BeActive again before this call continues.
			if(_button == null) {
				OnEnable();
			}
			_button.interactable = state;

			if(!state) {
				_button.Hide();
			} else {
				_button.Show();
			}

			// With localization on, the whole composed string, hint included, is used as the
			// lookup key.
			if(useLocalization) {
				_buttonText.text = LocalizationManager.GetLocalizedText(text);
			} else {
				_buttonText.text = text;
			}
		}
	}
}
