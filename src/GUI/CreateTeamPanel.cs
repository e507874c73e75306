/*
 * Lets a user without a team create one for a coin price read from the game config. LoadView
 * resets the form and wires the create button, validator and currency-change label refresh.
 * CreateTeam checks affordability and asks for confirmation; if the player still has the default
 * or an empty name and has never set a nickname, the username panel opens first and the team is
 * created from its callback. Coins are charged only in TeamCreated, after the team manager reports
 * the team created.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Zalvevex.Common;
using Zalvevex.Common.GUI;
using Zalvevex.Http;


namespace Zalvevex.GUI
{
	public class CreateTeamPanel : MonoBehaviour
	{
		public const bool DefaultPrivateOption = false;
		private const string DEFAULT_NAME = "default_player_name";
		[SerializeField]
		protected InputFieldValidator _validator;
		[SerializeField]
		protected Button _createButton;
		[SerializeField]
		protected TextMeshProUGUI _createButtonLabel;
		[SerializeField]
		protected InputField _teamName;
		[SerializeField]
		protected Panel _mainPanel;
		[SerializeField]
		protected Toggle _privateToggle;
		[SerializeField]
		protected int _coinPrice;
		[SerializeField]
		protected SetUsernamePanel _setUsernamePanel;


		ButtonSetUp _modalButton;

		public void LoadView()
		{
			// The config price overrides any value serialized on the component.
			_coinPrice = GameConfig.Instance.matchConfig.createTeamSCPrice;


			_createButton.interactable = false;
			_validator.onValidation += OnValidation;
			_teamName.keyboardType = TouchScreenKeyboardType.NamePhonePad;

			// Listeners are cleared before adding, so repeated LoadView calls leave a single
			// create handler.
			_createButton.onClick.RemoveAllListeners();
			SetPriceLabel();
			_createButton.onClick.AddListener(() => { CreateTeam(); });
			// The label is refreshed whenever currency changes, so its red or normal colour tracks
			// affordability.
			CurrencyManager.ValueChanged.Add((_) => { SetPriceLabel(); });

			_teamName.text = string.Empty;
			_privateToggle.isOn = DefaultPrivateOption;
		}

		/// <summary>
		/// The price text turns red when the coin price cannot be afforded.
		/// </summary>
		private void SetPriceLabel()
		{
			Price price = new Price();
			price.coins = _coinPrice;
			if (price.IsAffordable)
				_createButtonLabel.SetText("{0}<sprite name=\"Coin\">", _coinPrice);
			else
				_createButtonLabel.SetText("<color=\"red\">{0}</color><sprite name=\"Coin\">", _coinPrice);
		}

		private void OnValidation()
		{
			_createButton.interactable = _validator.IsValid ? true : false;
		}

		private void CreateTeam()
		{
			// Affordability is checked again at click time; an unaffordable price opens the in-app
			// purchase modal instead of the confirmation.
			Price price = new Price();
			price.coins = _coinPrice;
			price.gems = 0;
			if (price.IsAffordable)
			{
				var modal = Common.GUI.ModalManager.PushWindow();
				modal.Show(
					new ModalWindowParams()
					{
						Header = LocalizationManager.GetLocalizedText("Create_Team"),
						Content = string.Format(LocalizationManager.GetLocalizedText("Create_Team_confirm"), _teamName.text),
						Position = TextAnchor.MiddleCenter
					},
				new[]
				{
					new ButtonSetUp(
						Common.LocalizationManager.GetLocalizedText("YES"), 
						() => { 
							modal.ClosePanel();

							// An empty user name or one equal to the localized default counts as
							// unset.
							if (string.IsNullOrEmpty(Manager<UserManager>.Instance.UserName) || Manager<UserManager>.Instance.UserName == LocalizationManager.GetLocalizedText(DEFAULT_NAME))
							{
								if (!PersistentStorage.GetBool("tbs.hasPlayerSetNickname", false))
								{
									_setUsernamePanel.Open();
									// The team name is copied before the username panel opens, and
									// the callback uses the copy so the team gets the name that
									// was confirmed.
									string teamNameCache = _teamName.text;
									_setUsernamePanel.LoadView(() =>
									{
										Manager<TeamManager>.Instance.CreateTeam(teamNameCache, null, _privateToggle.isOn, TeamCreated);
									});
								}
								else
								{
									Manager<TeamManager>.Instance.CreateTeam(_teamName.text, null, _privateToggle.isOn, TeamCreated);
								}
							}
							else
							{
								Manager<TeamManager>.Instance.CreateTeam(_teamName.text, null, _privateToggle.isOn, TeamCreated);
							}
							

						}, 
						null, 
						false,
						true,
						15),

					new ButtonSetUp(
						Common.LocalizationManager.GetLocalizedText("NO"), 
						null, 
						Common.SpriteDictionary.GetById("ButtonFlatBlue"), 
						true,
						true,
						15)
				});

			}
			else
			{
				InAppPanel.DisplayModal(false);
			}
		}

		/// <summary>
		/// Deducts the coin price once the team manager reports the team as created.
		/// </summary>
		private void TeamCreated()
		{
			Price price = new Price();
			price.coins = _coinPrice;
			price.gems = 0;
			CurrencyManager.MakePurchase(price);
		}
	}
}
