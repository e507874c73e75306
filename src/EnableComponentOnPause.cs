/*
 * Enables or disables another component when the pause state changes: it is enabled while paused
 * if pauseEnable is true, and enabled while unpaused otherwise. The static subscription lasts
 * until OnGameRestart.
 */
using Zalvevex.Common;
using UnityEngine;

namespace Zalvevex {
    public class EnableComponentOnPause : MonoBehaviour, IGameRestart {
        public bool pauseEnable;
        public MonoBehaviour component;

        void Start() {
            PauseManager.StatusChanged += HandlePause;
        }

        public void OnGameRestart() {
            PauseManager.StatusChanged -= HandlePause;
        }

        void HandlePause(bool isPaused) {
            component.enabled = isPaused == pauseEnable;
        }
    }
}
