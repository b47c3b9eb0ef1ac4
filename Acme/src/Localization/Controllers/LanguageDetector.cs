using System;
using Acme.Localization;
using Acme.Localization.Enums;
using Acme.Localization.Interfaces;
using UnityEngine;

namespace Plugins.Extensions.Acme.Localization.Controllers
{
    /// <summary>
    /// Sets the start language from the system language when no choice is saved, and steps
    /// through the available languages, wrapping around.
    /// </summary>
    public class LanguageDetector
    {
        private readonly ILocalizationLanguage _language;
        private readonly Language[] _languages;

        public LanguageDetector(ILocalizationLanguage language, Language[] languages, LanguageGroups groups)
        {
            _language = language;
            _languages = languages;
            if (!language.Saved)
                language.Language = groups.FindSubstitution(languages, LanguageGroups.Convert(Application.systemLanguage));
        }

        public void NextLanguage()
        {
            Step(1);
        }

        public void PreviousLanguage()
        {
            Step(_languages.Length - 1);
        }

        private void Step(int offset)
        {
            var index = Array.IndexOf(_languages, _language.Language);
            _language.Language = _languages[(index + offset) % _languages.Length];
        }
    }
}
