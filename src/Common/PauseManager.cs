/*
 * Tracks whether the app is in the background using a hidden GameObject that survives scene loads.
 * The object is created the first time a handler subscribes or IsPaused is read. StatusChanged
 * fires only when the state actually flips. If that object is destroyed, the state resets to
 * unpaused and the next access creates a new one.
 */
using System;
using UnityEngine;

namespace Zalvevex.Common
{
    /// <summary>
    /// Follows the application pause (the app sent to the background and back) and tells
    /// listeners when it changes.
    /// </summary>
    public static class PauseManager
    {
        static Listener _listener;
        static bool _isPaused;
        /// <summary>
        /// Starts as an empty delegate so it can be invoked without a null check, even after every
        /// handler is removed.
        /// </summary>
        static Action<bool> _statusChanged = delegate { };

        public static event Action<bool> StatusChanged
        {
            add
            {
                EnsureListener();
                _statusChanged += value;
            }
            remove { _statusChanged -= value; }
        }

        public static bool IsPaused
        {
            get
            {
                EnsureListener();
                return _isPaused;
            }
        }

        static void EnsureListener()
        {
            if (_listener != null)
                return;
            var go = new GameObject("PauseManager");
            UnityEngine.Object.DontDestroyOnLoad(go);
            _listener = go.AddComponent<Listener>();
        }

        class Listener : MonoBehaviour
        {
            void OnApplicationPause(bool paused)
            {
                // A repeated report of the same state raises nothing.
                if (_isPaused == paused)
                    return;
                _isPaused = paused;
                _statusChanged(paused);
            }

            void OnDestroy()
            {
                if (_listener == this)
                {
                    _listener = null;
                    _isPaused = false;
                }
            }
        }
    }
}
