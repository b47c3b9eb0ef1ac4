/*
 * Declares the signal fired when the active language changes; it carries no data.
 */
using Acme.Localization.Interfaces;
using Zenject;

namespace Acme.Localization.Signals
{
    public class LocalizationSignal
    {
        public class OnLanguageChanged : Signal<OnLanguageChanged>
        {
        }
    }
}
