/*
 * Static front end for one TalkingHeadDisplay, created from a prefab and kept as a child of the
 * manager. Each show moves the display under the current safe area, or under the current panel
 * manager when there is none, and places it last so it draws on top; it also follows later
 * panel-manager changes. When the display finishes fading out, it returns under the manager and
 * the stored close callback runs once. A list of messages is shown in sequence by chaining each
 * message's close callback to the next.
 */
using Zalvevex.Common;
using Zalvevex.Common.GUI;
using Zalvevex.GUI;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Zalvevex
{
    public class TalkingHeadManager : Manager<TalkingHeadManager>, IGameRestart
    {
        [SerializeField]
        protected TalkingHeadDisplay _displayPrefab;

        DG.Tweening.Tween _fadeIn;
        TalkingHeadDisplay _window;
        Transform _transform;
        Action _closeCallback;

        protected override void Initialize()
        {
            _transform = transform;

            _window = Instantiate(_displayPrefab);
            _window.TransformCached.SetParent(_transform, false);
            // The display's fade-out completion reports back here.
            _window.CloseCallback = OnWindowClose;

            PanelManager.CurrentManagerChanged += MoveToCurrentPanelManager;
        }

        public void OnGameRestart()
        {
            // Restart reuses OnDestroy, which unsubscribes from panel-manager changes.
            OnDestroy();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            PanelManager.CurrentManagerChanged -= MoveToCurrentPanelManager;
        }

        void MoveToCurrentPanelManager()
        {
            // Reads through Instance, so the handler always moves the singleton's display.
            var window = Instance._window;
            var area = SafeArea.Current;
            if (area != null)
            {
                window.TransformCached.SetParent(area.TransformCached, false);
                area.TransformCached.transform.SetAsLastSibling();
            }
            else
            {
                window.TransformCached.SetParent(PanelManager.Current.transformCached, false);
            }
            window.TransformCached.SetAsLastSibling();
        }

        public static void FormatMessage(params object[] parameters)
        {
            Instance._window.FormatMessage(parameters);
        }

        public static void Show(string messageCode, Action closeCallback = null, float delay = 0, bool modal = true)
        {
            Instance._window.Show(messageCode, delay, modal);
            ShowInternal(closeCallback);
        }

        public static void ShowFormatted(string message, Action closeCallback = null, float delay = 0, bool modal = true)
        {
            Instance._window.ShowFormatted(message, delay, modal);
            ShowInternal(closeCallback);
        }

        protected static void ShowInternal(Action closeCallback)
        {
            Instance.MoveToCurrentPanelManager();
            // Stored after the show, replacing any earlier callback, which then never runs.
            Instance._closeCallback = closeCallback;
        }

        public static void Show(List<string> messageCodes, Action closeCallback = null, float delay = 0, bool modal = true)
        {
            ShowOneMessage(messageCodes, 0, closeCallback, delay, modal);
        }

        public static void Show(string codePrefix, int codeCount, Action callback = null, float delay = 0, bool modal = true)
        {
            var messageCodes = new List<string>();

            for (int i = 0; i < codeCount; i++)
            {
                // Codes are the prefix plus a zero-based index; for example, prefix "Intro_" with
                // count 3 gives Intro_0, Intro_1 and Intro_2.
                messageCodes.Add(codePrefix + i);
            }
            Show(messageCodes, callback, delay, modal);
        }

        public static bool IsDisplayed
        {
            get
            {
                return Instance._window.IsDisplayed;
            }
        }

        public static void Hide()
        {
            Instance._window.Close();
        }

        /// <summary>
        /// Expects a non-empty list. The delay applies only to the first message; each later one is
        /// shown with 0 once the previous one closes.
        /// </summary>
        static void ShowOneMessage(List<string> messageCodes, int i, Action closeCallback, float delay, bool modal)
        {
            Show(messageCodes[i], () =>
            {
                if (i < messageCodes.Count - 1)
                {
                    ShowOneMessage(messageCodes, i + 1, closeCallback, 0, modal);
                }
                else
                {
                    closeCallback?.Invoke();
                }
            }, delay, modal);
        }

        void OnWindowClose()
        {
            _window.TransformCached.SetParent(_transform, false);
            
            if (_closeCallback != null)
            {
                // Cleared before invoking, so a callback that shows the next message can store its
                // own callback without it being wiped.
                var callback = _closeCallback;
                _closeCallback = null;
                callback();
            }
        }
    }
}
