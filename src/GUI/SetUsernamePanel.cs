using System;
using Zalvevex.Common;
using Zalvevex.Common.GUI;
using Zalvevex.Http;
using UnityEngine;
using UnityEngine.UI;

namespace Zalvevex.GUI
{
    /// <summary>
    /// Asks for a username before an action that needs one; the action runs once the server has
    /// accepted the name, and a refused name shows the server's error.
    /// </summary>
    public class SetUsernamePanel : Panel
    {
        protected const string FB_USERNAME_ERROR_CODE = "fb_username_error";

        [SerializeField] protected InputField _input;
        [SerializeField] protected Button _confirmButton;
        [SerializeField] protected InputFieldValidator _validator;

        private Action _usernameSet;

        // Opened over the screen it is asked from, so closing it returns there.
        public override void Open()
        {
            Push();
        }

        public void LoadView(Action usernameSet)
        {
            _usernameSet = usernameSet;
            _input.text = string.Empty;
            _confirmButton.interactable = false;
            // Removed first so repeated loads keep a single handler.
            _validator.onValidation -= OnValidation;
            _validator.onValidation += OnValidation;
            _confirmButton.onClick.RemoveAllListeners();
            _confirmButton.onClick.AddListener(Confirm);
        }

        private void OnValidation()
        {
            _confirmButton.interactable = _validator.IsValid;
        }

        private void Confirm()
        {
            _confirmButton.interactable = false;
            Manager<UserManager>.Instance.SetUsername(_input.text, SetUsernameCallback);
        }

        private void SetUsernameCallback(string error, User result)
        {
            if (string.IsNullOrEmpty(error))
            {
                PersistentStorage.SetBool(SaveKeys.hasPlayerSetNickname, true);
                Close();
                if (_usernameSet != null)
                {
                    _usernameSet();
                }
                return;
            }

            _confirmButton.interactable = true;
            ModalManager.PushWindow().Show(ModalWindowParams.Default.SetContent(
                LocalizationManager.GetLocalizedText(FB_USERNAME_ERROR_CODE) + error));
        }
    }
}
