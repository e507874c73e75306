/*
 * A single talking-head message box that fades in and out through its CanvasGroup and announces
 * itself via the static Opened and Closed events. Init runs once: it builds reusable paused fade
 * tweens, hides the object, closes the box when a round starts, and creates both events.
 * ShowFormatted activates the box and fades it in after an optional delay. Close is ignored until
 * the minimum display time has passed; the fade-out's completion then deactivates the object and
 * calls CloseCallback.
 */
using DG.Tweening;
using Zalvevex.Common;
using Zalvevex.GUI;
using TMPro;
using UnityEngine;

namespace Zalvevex
{
    public class TalkingHeadDisplay : MonoBehaviour
    {
        /// <summary>
        /// Created in Init, so handlers can only be added after a display has initialized.
        /// </summary>
        public static BetterEvent Opened;
        public static BetterEvent Closed;

        [SerializeField]
        protected TextMeshProUGUI _text;
        [SerializeField]
        protected float _minDisplayTime;
        [SerializeField]
        protected float _dampSpeed;
        [SerializeField]
        protected Vector2 _minPosition;
        [SerializeField]
        protected Vector2 _maxPoition;
        [SerializeField]
        protected BlankControl _collider;
        [SerializeField]
        protected AudioClip _talkingClip;
        [SerializeField]
        protected float _clipPitch;
        [SerializeField]
        protected float _clipVolume;

        DG.Tweening.Tween _fadeIn;
        DG.Tweening.Tween _fadeOut;
        Transform _transform;
        GameObject _gameObject;
        float _enableTime;
        CanvasGroup _canvasGroup;
        bool _isDisplayed;
        bool _initialized;

        void Awake()
        {
            Init();
        }

        void Init()
        {
            if (_initialized)
            {
                return;
            }

            _canvasGroup = GetComponent<CanvasGroup>();
            _canvasGroup.alpha = 1.0f;

            _gameObject = gameObject;

            // SetAutoKill(false) keeps both tweens alive, so Restart can replay them on every show
            // and close.
            _fadeOut = _canvasGroup.DOFade(0, 0.2f).SetAutoKill(false).Pause()
                .OnComplete(() =>
                {
                    _gameObject.SetActive(false);
                    CloseCallback?.Invoke();
                });

            _canvasGroup.alpha = 0.0f;
            _fadeIn = _canvasGroup.DOFade(1, 0.2f).SetAutoKill(false).Pause();

            _transform = transform;

            _gameObject.SetActive(false);

            RoundManager.Started.Add(Close);
            Opened = new BetterEvent(10);
            Closed = new BetterEvent(10);

            _initialized = true;
        }

        public System.Action CloseCallback { get; set; }

        public Transform TransformCached
        {
            get
            {
                return _transform;
            }
        }

        public void Show(string messageCode, float fadeInDelay = 0, bool modal = true)
        {
            ShowFormatted(LocalizationManager.GetLocalizedText(messageCode), fadeInDelay, modal);
        }

        public void ShowFormatted(string message, float fadeInDelay = 0, bool modal = true)
        {
            Init();

            _isDisplayed = true;
            _gameObject.SetActive(true);

            // The minimum display time is counted from when the fade-in is due. For example, a 1 s
            // delay with _minDisplayTime of 2 stops Close from acting until 3 s after this call.
            _enableTime = Time.time + fadeInDelay;

            _text.text = message;

            // A non-modal message neither blocks raycasts nor enables the collider, so input
            // passes through it.
            _canvasGroup.blocksRaycasts = modal;
            _collider.enabled = modal;

            if (fadeInDelay > 0)
            {
                Timer.InvokeDelayed(fadeInDelay, DoFadeIn, false);
            }
            else
            {
                DoFadeIn();
            }
        }

        public void FormatMessage(params object[] parameters)
        {
            // Uses the current text as the format string; for example, "Score {0}" with 5 becomes
            // "Score 5". After that the placeholders are gone, so a second call has nothing left
            // to fill.
            string finalMessage = string.Format(_text.text, parameters);
            _text.text = finalMessage;
        }

        public void Close()
        {
            // Ignored while hidden or before _minDisplayTime has passed since _enableTime; an
            // ignored Close is not retried later.
            if (!_isDisplayed || _enableTime + _minDisplayTime > Time.time)
            {
                return;
            }

            UISound.Player.Audio.volume = 1.0f;
            _isDisplayed = false;
            _fadeOut.Restart();
            Closed.Invoke();
        }

        public bool IsDisplayed
        {
            get
            {
                return _isDisplayed;
            }
        }

        void DoFadeIn()
        {
            // If a round is running when the fade-in is due, it is skipped: the box stays active
            // but unfaded, and Opened does not fire.
            if (RoundManager.IsRunning)
            {
                return;
            }

            UISound.Player.PlayClip(_talkingClip, _clipVolume, _clipPitch);
            Opened.Invoke();
            _fadeIn.Restart();
        }
    }
}
