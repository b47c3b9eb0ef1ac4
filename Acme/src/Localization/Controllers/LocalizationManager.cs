/*
 * The constructor restores the stored language once, and the setter writes each real change to
 * disk before firing, so a handler that reads Language sees the new value.
 */
using Acme.Localization.Enums;
using Acme.Localization.Interfaces;
using Acme.Localization.Signals;
using UnityEngine;

namespace Acme.Localization.Controllers
{
    /// <summary>
    /// Holds the current language, keeps it in PlayerPrefs and fires OnLanguageChanged when it
    /// changes.
    /// </summary>
    public class LocalizationManager : ILocalizationLanguage
    {
        private const string Key = "acme.localization.language";

        private readonly LocalizationSignal.OnLanguageChanged _onLanguageChanged;
        private Language _language;

        public LocalizationManager(LocalizationSignal.OnLanguageChanged onLanguageChanged)
        {
            _onLanguageChanged = onLanguageChanged;
            // With no stored key this gives English; a stored int with no matching member is cast
            // through unchanged.
            _language = (Language) PlayerPrefs.GetInt(Key, (int) Language.English);
        }

        public bool Saved => PlayerPrefs.HasKey(Key);

        public Language Language
        {
            get { return _language; }
            set
            {
                // Setting the same language neither writes nor fires; the first real change
                // creates the key, so Saved turns true.
                if (_language == value) return;
                _language = value;
                PlayerPrefs.SetInt(Key, (int) value);
                PlayerPrefs.Save();
                _onLanguageChanged.Fire();
            }
        }
    }
}
