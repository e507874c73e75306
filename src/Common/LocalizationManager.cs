/*
 * Loads every text on the first lookup from one LocalizationData asset into a map from key to
 * texts by language, then answers each lookup from that map. A lookup tries the effective
 * language, then English, then falls back to the given default or the key. Setting CurrentLanguage
 * raises OnLanguageChange only when the effective language changes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Zalvevex.Common
{
    /// <summary>
    /// Texts by key from Resources/Localization, in the current language; a text missing in that
    /// language is taken in English, and a missing key gives the default text or the key itself.
    /// </summary>
    public static class LocalizationManager
    {
        const string DataPath = "Localization";

        public enum Language
        {
            None,
            English,
        }

        static Dictionary<string, Dictionary<Language, string>> _texts;
        static Language _language = Language.None;

        public static event Action OnLanguageChange = delegate { };

        /// <summary>
        /// The language texts are shown in; None (the default) follows the system language.
        /// </summary>
        public static Language CurrentLanguage
        {
            get { return _language == Language.None ? SystemLanguage() : _language; }
            set
            {
                // Compares effective languages: with a system language of English, changing from
                // None to English raises no event.
                var before = CurrentLanguage;
                _language = value;
                if (CurrentLanguage != before)
                    OnLanguageChange();
            }
        }

        public static string GetLocalizedText(string key, string defaultText = null)
        {
            // A null key returns defaultText, even if that is null, and does not load the texts.
            if (key == null)
                return defaultText;
            EnsureLoaded();
            Dictionary<Language, string> texts;
            if (!_texts.TryGetValue(key, out texts))
                return defaultText ?? key;
            string text;
            // An empty text counts as missing, so the English text is used instead.
            if (texts.TryGetValue(CurrentLanguage, out text) && !string.IsNullOrEmpty(text))
                return text;
            if (texts.TryGetValue(Language.English, out text) && !string.IsNullOrEmpty(text))
                return text;
            return defaultText ?? key;
        }

        static Language SystemLanguage()
        {
            Language language;
            // Matches Unity's system language by enum name; a system language with no member here,
            // such as German, falls back to English.
            if (Enum.TryParse(Application.systemLanguage.ToString(), out language) && language != Language.None)
                return language;
            return Language.English;
        }

        static void EnsureLoaded()
        {
            if (_texts != null)
                return;
            // The map is set before loading, so a missing asset leaves it empty and is not looked
            // up again; every key then gives the default or the key.
            _texts = new Dictionary<string, Dictionary<Language, string>>();
            var data = Resources.Load<LocalizationData>(DataPath);
            if (data == null || data.languages == null || data.entries == null)
            {
                Debug.LogWarning("LocalizationManager: no texts at Resources/" + DataPath);
                return;
            }
            var languages = new List<Language>();
            foreach (var name in data.languages)
            {
                Language language;
                // An unknown column name becomes None, which keeps column positions lined up with
                // each entry's texts; the check below skips those columns.
                languages.Add(Enum.TryParse(name, out language) ? language : Language.None);
            }
            foreach (var entry in data.entries)
            {
                if (entry == null || string.IsNullOrEmpty(entry.key) || entry.texts == null)
                    continue;
                var texts = new Dictionary<Language, string>();
                // Texts beyond the number of columns, and columns beyond the entry's texts, are
                // ignored.
                for (int i = 0; i < entry.texts.Count && i < languages.Count; i++)
                {
                    if (languages[i] != Language.None)
                        texts[languages[i]] = entry.texts[i];
                }
                // If a key appears twice, the later entry replaces the earlier one.
                _texts[entry.key] = texts;
            }
        }

        /// <summary>
        /// The texts file: the language of each column, then per key one text per column.
        /// </summary>
        public class LocalizationData : ScriptableObject
        {
            public List<string> languages;
            public List<Entry> entries;

            [Serializable]
            public class Entry
            {
                public string key;
                public List<string> texts;
            }
        }
    }
}
