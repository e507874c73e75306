/*
 * Greets the logged-in user by name, or by "# " plus their user id when no name is set, and shows
 * their profile photo. The photo is set in Start if it has already loaded; otherwise
 * SetProfilePhoto waits for UserManager's photo event. OnGameRestart removes that subscription.
 */
using Zalvevex.Common;
using UnityEngine;
using UnityEngine.UI;

namespace Zalvevex.GUI
{
    public class UserInfo : MonoBehaviour, IGameRestart
    {
        [SerializeField]
        protected Image _profilePic;
        private Transform _transform;
        private Text _userName;

        void Start()
        {
            _transform = transform;
            // Expects a direct child named UserName that holds a Text component.
            _userName = _transform.Find("UserName").GetComponent<Text>();

            if (Manager<UserManager>.Instance.ProfilePhoto != null)
            {
                SetProfilePhoto();
            }
            else
            {
                Manager<UserManager>.Instance.FacebookPhotoChanged += SetProfilePhoto;
            }

            FillInfo();
        }

        public void OnGameRestart()
        {
            Manager<UserManager>.Instance.FacebookPhotoChanged -= SetProfilePhoto;
        }

        private void FillInfo()
        {
            string userText;
            userText = (Manager<UserManager>.Instance.UserName == null) ? "# " + Manager<UserManager>.Instance.LoggedUser.UserId : Manager<UserManager>.Instance.UserName;
            _userName.text = "Hello! , " + userText;
        }

        private void SetProfilePhoto()
        {
            _profilePic.sprite = Manager<UserManager>.Instance.ProfilePhoto;
            _profilePic.Show();
        }
    }
}
