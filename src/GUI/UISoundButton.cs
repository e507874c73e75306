/*
 * Plays a click sound through the shared UI SoundPlayer when this object is clicked. It plays only
 * if an interactable Button or Toggle is on this object and no parent CanvasGroup is
 * non-interactable.
 */
using Zalvevex.Common;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Zalvevex.GUI
{
    public class UISoundButton : MonoBehaviour, IPointerClickHandler
    {
        [SerializeField]
        protected AudioClip _clip;

        private Button _button;
        private Toggle _toggle;
        private CanvasGroup _canvasGroup;

        private void Awake()
        {
            _button = GetComponent<Button>();
            _toggle = GetComponent<Toggle>();
            // GetComponentInParent also checks this object itself before its parents.
            _canvasGroup = GetComponentInParent<CanvasGroup>();
        }

        public void PlaySound()
        {
            if (UISound.Player != null)
            {
                UISound.Player.PlayClip(_clip);
            }
        }

        #region IPointerClickHandler implementation
        public void OnPointerClick(PointerEventData eventData)
        {
            if (_canvasGroup != null && !_canvasGroup.interactable)
                return;
            // If the object has neither a Button nor a Toggle, a click plays no sound.
            if ((_button != null && _button.interactable) || (_toggle != null && _toggle.interactable)) {
                PlaySound();
            }
        }
        #endregion
    }
}
