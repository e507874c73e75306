/*
 * Form for searching teams by name: the find button stays disabled until the input validator
 * reports a valid name, and pressing it opens the results panel. OnGameRestart removes the
 * validator handler that LoadView adds.
 */
using UnityEngine;
using UnityEngine.UI;
using Zalvevex.Common;
using Zalvevex.Common.GUI;

namespace Zalvevex.GUI
{
	public class FindTeamPanel : MonoBehaviour, IGameRestart
	{
		[SerializeField]
		protected InputFieldValidator _validator;
		[SerializeField]
		protected Button _findButton;
		[SerializeField]
		protected InputField _teamName;
		[SerializeField]
		protected Panel _mainPanel;
		[SerializeField]
		protected FindResultsPanel _findResultPanel;


		ButtonSetUp _modalButton;

		/// <summary>
		/// Resets the field and disables the button; OnValidation turns it back on once the input
		/// is valid.
		/// </summary>
		public void LoadView()
		{
			_findButton.interactable = false;
			_validator.onValidation += OnValidation;
			_teamName.keyboardType = TouchScreenKeyboardType.NamePhonePad;

			_findButton.onClick.RemoveAllListeners();
			_findButton.onClick.AddListener(() => { FindTeam(); });

			_teamName.text = string.Empty;
		}

		public void OnGameRestart()
		{
			// The null check covers a validator destroyed before the restart.
			if (_validator != null)
			{
				_validator.onValidation -= OnValidation;
			}
		}

		private void OnValidation()
		{
			_findButton.interactable = _validator.IsValid ? true : false;
		}

		/// <summary>
		/// The typed name is not passed here; the results panel loads its own list.
		/// </summary>
		private void FindTeam()
		{
			_findResultPanel.ShowView();
		}
	}
}
