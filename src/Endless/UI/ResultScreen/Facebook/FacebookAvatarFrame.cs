/*
 * Shows one of two avatar frames: the own-entry frame when isMe, and the active frame only for
 * others flagged active.
 */
using UnityEngine;

namespace Zalvevex.Endless.UI.ResultScreen.Facebook {
    public class FacebookAvatarFrame : MonoBehaviour {
        public GameObject _meFrame;
        public GameObject _activeFrame;

        public void SetFrame(bool isMe, bool isActive) {
            _activeFrame.SetActive(!isMe && isActive);
            _meFrame.SetActive(isMe);
        }
    }
}
