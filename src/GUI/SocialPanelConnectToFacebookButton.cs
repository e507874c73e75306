/*
 * Swaps the social panel between two objects: this connect button, shown while logged out, and the
 * friends object, shown while logged in. The check runs on injection and whenever the base class
 * reports that Facebook data changed. Hide turns off only the button.
 */
using Entitas;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace Zalvevex.GUI {
    [RequireComponent(typeof(Button))]
    public class SocialPanelConnectToFacebookButton : ConnectFacebookButton {
        public GameObject friends;
        private GameObject _facebook;

        [Inject]
        private FacebookUtil _fbUtil;

        [Inject]
        private void Inject(Contexts contexts) {
            _facebook = gameObject;
            Open();
        }

        protected override void Instance_FacebookDataChanged() {
            Open();
        }

        public void Hide() {
            _facebook.SetActive(false);
        }

        public void Open() {
            _facebook.SetActive(ShouldShowButton());

            // A null friends leaves only the button toggled.
            if (friends != null) {
                friends.SetActive(!ShouldShowButton());
            }
        }

        private bool ShouldShowButton() {
            return !_fbUtil.IsLoggedIn;
        }

    }
}
