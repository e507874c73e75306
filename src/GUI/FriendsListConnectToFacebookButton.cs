/*
 * Connect-to-Facebook button on the endless result frame. It registers itself as a UI view flagged
 * isEndlessResultFrame and shows itself only while FacebookUtil reports the player is not logged
 * in. It rechecks this on Refresh and when the base class reports that Facebook data changed.
 */
using Entitas;
using Zalvevex.SocialSystems.Facebook;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace Zalvevex.GUI {
    [RequireComponent(typeof(Button))]
    public class FriendsListConnectToFacebookButton : ConnectFacebookButton, IView, IFrameView {
        [Inject]
        private FacebookUtil _fbUtil;

        [Inject]
        private void Inject(Contexts contexts) {
            var entity = contexts.ui.CreateEntity();
            entity.AddView(this);
            entity.isEndlessResultFrame = true;
        }

        public void Refresh() {
            Open();
        }

        protected override void Instance_FacebookDataChanged() {
            Open();
        }

        private void Open() {
            gameObject.SetActive(ShouldShowButton());
        }

        private bool ShouldShowButton() {
            return !_fbUtil.IsLoggedIn;
        }
    }
}
