/*
 * Button that starts a Facebook login and reports how it went. Start caches the Button and
 * subscribes to UserManager's Facebook data event, so the button stays disabled while the user is
 * logged in. It also wires the click to ConnectFacebook, and OnGameRestart removes the
 * subscription. On error or cancel the login result raises FacebookCallback with false and shows a
 * localized info modal; otherwise it raises the callback with true.
 */
using System;
using Zalvevex.Common;
using Zalvevex.Common.GUI;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace Zalvevex.GUI
{
    public class ConnectFacebookButton:MonoBehaviour, IGameRestart
    {
        protected const string OPERATION_CANCELED_CODE = "operation_canceled";
        protected const string FB_CONNECT_SUCCESS_CODE = "fb_connect_success";
        protected const string FB_CONNECT_ERROR_CODE = "fb_connecting_error";

        private Button _facebookButton;

        [Inject]
        private FirstFbLoginService _firstLoginService;

        public event Action<bool> FacebookCallback = delegate { };

        void Start()
        {
            _facebookButton = GetComponent<Button>();

            Manager<UserManager>.Instance.FacebookDataChanged += Instance_FacebookDataChanged;
            // Called once directly so the button state is correct before any change event fires.
            Instance_FacebookDataChanged();
            _facebookButton.onClick.RemoveAllListeners();
            _facebookButton.onClick.AddListener(() => ConnectFacebook());
        }

        public void OnGameRestart()
        {
            Manager<UserManager>.Instance.FacebookDataChanged -= Instance_FacebookDataChanged;
        }

        protected virtual void Instance_FacebookDataChanged()
        {
            _facebookButton.interactable = !Manager<UserManager>.Instance.IsLoggedInToFb;
        }

        public void ConnectFacebook()
        {
            // Marks the login as started from the button on the injected service, before the
            // request is sent.
            _firstLoginService.ButtonInvokedLoginInProgress = true;
            Manager<FacebookManager>.Instance.Login(loginCallback);
        }

        private void loginCallback(Facebook.Unity.ILoginResult result)
        {
            
            string content = null;

            if (!string.IsNullOrEmpty(result.Error))
            {
                content = FB_CONNECT_ERROR_CODE;
                FacebookCallback(false);
            }
            else if (result.Cancelled)
            {
                content = OPERATION_CANCELED_CODE;
                FacebookCallback(false);
            }

            // content is set only in the error and cancel branches, so an empty value here means
            // the login succeeded.
            if (!string.IsNullOrEmpty(content))
            {
                ModalManager.PushWindow().ShowInfo(LocalizationManager.GetLocalizedText(content)); 
            }
            else
            {
                FacebookCallback(true);
            }
        }

    }
}
