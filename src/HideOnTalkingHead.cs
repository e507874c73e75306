/*
 * Hides the sibling Window while the talking-head display is shown and shows it again when that
 * display closes. It does this by adding handlers to the display's static Opened and Closed events
 * in Start, and OnGameRestart removes both handlers.
 */
using DG.Tweening;
using Zalvevex.Common;
using Zalvevex.Common.GUI;
using Zalvevex.GUI;
using UnityEngine;

namespace Zalvevex
{
    [RequireComponent(typeof(Window))]
    public class HideOnTalkingHead : MonoBehaviour, IGameRestart
    {
        Tween _fadeOutTween;
        Window _window;

        private void Awake()
        {
            _window = GetComponent<Window>();
        }

        /// <summary>
        /// Opened and Closed are created in TalkingHeadDisplay.Init, so they must exist before this
        /// runs.
        /// </summary>
        private void Start()
        {

            TalkingHeadDisplay
                .Opened.Add(Hide);
            
            TalkingHeadDisplay
                .Closed.Add(Show);
        }

        public void OnGameRestart()
        {
            TalkingHeadDisplay
                .Opened.Remove(Hide);
            
            TalkingHeadDisplay
                .Closed.Remove(Show);
        }

        void Hide()
        {
            _window.Hide();
        }

        void Show()
        {
            _window.Show();
        }
    }
}
