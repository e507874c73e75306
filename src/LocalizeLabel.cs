/*
 * Keeps a label's text in step with the current language. Start subscribes to the static
 * language-change event and draws once, OnDestroy unsubscribes, and SetLocalizedText swaps the key
 * at runtime. Refresh writes to a TextMeshProUGUI if there is one, and otherwise to a Text.
 */
using Zalvevex.Common;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Zalvevex
{
    /// <summary>
    /// Shows the localized text of a key on this object's Text or TextMeshProUGUI, and redraws
    /// it when the language changes.
    /// </summary>
    public class LocalizeLabel : MonoBehaviour
    {
        [SerializeField] protected string _key;

        private void Start()
        {
            LocalizationManager.OnLanguageChange += Refresh;
            Refresh();
        }

        private void OnDestroy()
        {
            // Without this, the static event would keep calling Refresh on a destroyed label.
            LocalizationManager.OnLanguageChange -= Refresh;
        }

        public void SetLocalizedText(string key)
        {
            _key = key;
            Refresh();
        }

        private void Refresh()
        {
            // An empty key leaves the text the component already shows.
            if (string.IsNullOrEmpty(_key))
            {
                return;
            }

            var text = LocalizationManager.GetLocalizedText(_key);
            var tmp = GetComponent<TextMeshProUGUI>();
            if (tmp != null)
            {
                tmp.text = text;
                return;
            }

            var label = GetComponent<Text>();
            if (label != null)
            {
                label.text = text;
            }
        }
    }
}
