/*
 * Deactivates its game object on enable when QualityManager lacks the required minimum quality
 * level.
 */
using UnityEngine;

namespace Zalvevex {
    public class DisableBelowQuality : MonoBehaviour {
        public QualityManager.QualityLevel minLevel;

        public void OnEnable() {
            gameObject.SetActive(QualityManager.HasLevel(minLevel));
        }
    }
}
