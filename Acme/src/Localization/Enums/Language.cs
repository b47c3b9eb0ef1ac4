/*
 * Languages the text can be shown in, stored as ints; English is 0.
 */
namespace Acme.Localization.Enums
{
    public enum Language
    {
        English,
        Russian
    }
}
