/*
 * Username creation screen. Start finds the child validator and input field and builds two modal
 * OK buttons: one closes the current modal, the other moves to the main menu. It then wires the
 * create button, whose clickability follows each validation result. A click shows a "creating"
 * modal, hides the creation panel, turns on the indicator and sends the typed name to UserManager.
 * On success the user is logged in and the state moves to the main menu. On error the creation
 * panel comes back and a modal shows the localized error prefix followed by the server's error
 * text.
 */
using System.Text.RegularExpressions;
using Zalvevex.Common;
using Zalvevex.Common.GUI;
using Zalvevex.Http;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace Zalvevex.GUI
{
    public class CreateUserButton : MonoBehaviour, IGameRestart
    {
        protected const string CREATING_USERNAME_CODE = "creating_username";
        protected const string FB_USERNAME_ERROR_CODE = "fb_username_error";
    
        [SerializeField]
        protected Panel _panelToOpen;
        [SerializeField]
        protected Button _createButton;
        [SerializeField]
        protected LoadingIndicator _indicator;
        [SerializeField]
        protected GameObject _creationPanel;

        private InputFieldValidator _validator;
        private InputField _input;
        private Regex _regex;
        private ButtonSetUp _modalOkButton;
        private ButtonSetUp _modalSuccessButton;
        private GameStateService _gameStateService;

        /// <summary>
        /// Zenject calls this to supply the game state service, which both success paths use to
        /// switch to the main menu.
        /// </summary>
        [Inject]
        private void Init(GameStateService gameStateService)
        {
            _gameStateService = gameStateService;
        }

        void Start()
        {
            _validator = GetComponentInChildren<InputFieldValidator>();
            _validator.onValidation += OnValidation;
            _input = GetComponentInChildren<InputField>();
            _input.keyboardType = TouchScreenKeyboardType.NamePhonePad;
            _input.contentType = InputField.ContentType.Standard;
            _modalOkButton = new ButtonSetUp(LocalizationManager.GetLocalizedText("Ok"), null,
              null, true);
            _modalSuccessButton = new ButtonSetUp(LocalizationManager.GetLocalizedText("Ok"), null,
              null, true);
            _modalSuccessButton.OnClick = () =>
            {
                _gameStateService.SetState(GameState.MainMenu);
            };
            // Closes only the current modal, leaving the user on the restored creation panel.
            _modalOkButton.OnClick = () => OnModalClick();


            _creationPanel.SetActive(true);
            _createButton.onClick.RemoveAllListeners();
            _createButton.onClick.AddListener(() => CreateClick());
        }

        public void OnGameRestart()
        {
            // Checked because OnGameRestart may run before Start has looked up the validator.
            if (_validator != null)
            {
                _validator.onValidation -= OnValidation;
            }
        }

        public void CreateClick()
        {
            if (_input.text != null)
            {
                var localizedModalText = LocalizationManager.GetLocalizedText(CREATING_USERNAME_CODE);
                ModalManager.PushWindow().Show(ModalWindowParams.Default.SetContent(localizedModalText));
                _creationPanel.SetActive(false);
                _indicator.On();
                
                Manager<UserManager>.Instance.SetUsername(_input.text, SetUsernameCallback);
            }
        }

        private void OnValidation()
        {
            // The button is clickable only while the validator reports the current input as valid.
            _createButton.interactable = _validator.IsValid ? true : false;
        }

        private void SetUsernameCallback(string error, User result)
        {
            if (string.IsNullOrEmpty(error))
            {
                // Login runs before the state change, so the main menu is entered with the new
                // username already set.
                Manager<UserManager>.Instance.Login();
                _gameStateService.SetState(GameState.MainMenu);
            }
            else
            {
                //   Back to CreateUserPanel
                _creationPanel.SetActive(true);

                // The server error is appended directly after the localized prefix text, with
                // nothing inserted between them.
                var localizedModalText = string.Format(LocalizationManager.GetLocalizedText(FB_USERNAME_ERROR_CODE) + error);
                ModalManager.PushWindow().Show(ModalWindowParams.Default.SetContent(localizedModalText), _modalOkButton);
            }
        }

        private void OnModalClick()
        {
            ModalManager.CloseCurrentModal();
        }
    }
}
