using Acme.Localization.Interfaces;
using Plugins.Extensions.Acme.Localization.Controllers;

namespace Acme.Localization.Controllers
{
    /// <summary>
    /// Gives the text of a key for the current language; an unknown key gives the key itself.
    /// </summary>
    public class LocalizationProvider : ILocalization
    {
        private readonly PlainLocalizationData _data;
        private readonly ILocalizationLanguage _language;

        // The detector is taken so that the start language is set before the first Get.
        public LocalizationProvider(PlainLocalizationData data, ILocalizationLanguage language, LanguageDetector detector)
        {
            _data = data;
            _language = language;
        }

        public string Get(string key)
        {
            var found = _data.Find(key);
            return found == null ? key : found.Get(_language.Language);
        }
    }
}
