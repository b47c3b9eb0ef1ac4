/*
 * Holds one key's text for one language.
 */
using System;
using Acme.Localization.Enums;

namespace Acme.Localization
{
    [Serializable]
    public class Value
    {
        public Language Language;
        public string Text;
    }
}
