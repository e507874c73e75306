/*
 * One friends-list row. It caches its frame and place-badge children, and on each SetData it fills
 * the avatar, high score, frame and badge from DataCache. While the avatar texture is still empty
 * it subscribes itself to FriendsManager's OnAvatarsDownloaded and retries until a texture
 * arrives. It unsubscribes again when destroyed.
 */
using Zalvevex.Http;
using Zalvevex.GUI;
using Zalvevex.Common;
using Zalvevex.Common.GUI;
using Zalvevex.SocialSystems.Facebook;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Zalvevex.Endless.UI.ResultScreen.Facebook {
    public class FacebookListElement : ScrolledListElement<UserResult> {
        public TextMeshProUGUI _scoreText;
        public Image _avatar;

        private FacebookAvatarFrame _frame;
        private FacebookAvatarPlaceNumber _placeNo;

        private bool _componentsCached;

        protected void Awake() {
            CacheComponents();
        }

        private void CacheComponents() {
            // Passing true also finds the frame and badge on inactive children.
            _frame = GetComponentInChildren<FacebookAvatarFrame>(true);
            _placeNo = GetComponentInChildren<FacebookAvatarPlaceNumber>(true);
            _componentsCached = true;
        }

        public override void SetData(UserResult data, Transform parentTransform) {
            // Awake does not run on a GameObject that has never been active, so SetData caches the
            // children itself when needed.
            if (_componentsCached == false) {
                CacheComponents();
            }

            base.SetData(data, parentTransform);
            SetAvatarImage();
            SetScoreText(DataCache.HighScore);
            _frame.SetFrame(Manager<FriendsManager>.Instance.IsMe(DataCache.FacebookId), DataCache.RecentlyActive);
            _placeNo.SetBadge(DataCache.placeOnFriendsList);
        }

        private void SetAvatarImage() {
            bool isTextureEmpty;
            var sprite = Manager<FriendsManager>.Instance.GetAvatarByFbId(DataCache.FacebookId, out isTextureEmpty);

            // An empty texture means the avatar is not there yet, so this method re-runs when
            // avatars arrive. Once it gets a texture, it drops its own subscription.
            if (isTextureEmpty) {
                Manager<FriendsManager>.Instance.OnAvatarsDownloaded.Add(SetAvatarImage);
            } else {
                Manager<FriendsManager>.Instance.OnAvatarsDownloaded.Remove(SetAvatarImage);
            }

            _avatar.sprite = sprite;
        }

        protected void OnDestroy() {
            if (Manager<FriendsManager>.HasInstance)
                Manager<FriendsManager>.Instance.OnAvatarsDownloaded.Remove(SetAvatarImage);
        }

        private void SetScoreText(int highScore) {
            _scoreText.SetText("{0}", highScore);
        }
    }
}
