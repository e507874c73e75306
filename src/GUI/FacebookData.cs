/*
 * Shows the Facebook name and profile photo in the first Text and Image found in this object or
 * its children, inactive ones included. Start subscribes to UserManager's data and photo events
 * and fills in the name at once. The photo only appears when the photo event fires. OnGameRestart
 * removes both subscriptions.
 */
using UnityEngine;
using UnityEngine.UI;
using Zalvevex.Common;

namespace Zalvevex.GUI
{
    public class FacebookData : MonoBehaviour, IGameRestart
    {
        protected Text _userName;
        protected Image _profilePic;

        void Start()
        {
            _profilePic = GetComponentInChildren<Image>(true);
            _userName = GetComponentInChildren<Text>(true);

            Manager<UserManager>.Instance.FacebookDataChanged += UserDataChanged;
            Manager<UserManager>.Instance.FacebookPhotoChanged += SetProfilePhoto;
            UserDataChanged();
        }

        public void OnGameRestart()
        {
            Manager<UserManager>.Instance.FacebookDataChanged -= UserDataChanged;
            Manager<UserManager>.Instance.FacebookPhotoChanged -= SetProfilePhoto;
        }

        private void UserDataChanged()
        {
            _userName.text = Manager<UserManager>.Instance.UserRealName;
            _userName.Show();
        }

        private void SetProfilePhoto()
        {
            _profilePic.sprite = Manager<UserManager>.Instance.ProfilePhoto;
            _profilePic.Show();
        }
    }
}
