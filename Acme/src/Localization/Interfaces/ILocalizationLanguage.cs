using Acme.Localization.Enums;

namespace Acme.Localization.Interfaces
{
    /// <summary>
    /// The current language. Saved tells whether a choice was kept from an earlier run.
    /// </summary>
    public interface ILocalizationLanguage
    {
        Language Language { get; set; }
        bool Saved { get; }
    }
}
