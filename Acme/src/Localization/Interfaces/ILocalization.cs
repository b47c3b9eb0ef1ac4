/*
 * Looks up the display text of a key in the current language.
 */
namespace Acme.Localization.Interfaces
{
    public interface ILocalization
    {
        string Get(string key);
    }
}
