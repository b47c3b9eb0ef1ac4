/*
 * Represents one localization key: a name, an id, and an array of per-language texts that can be
 * read and updated by language.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Acme.Localization.Enums;

namespace Acme.Localization
{
    [Serializable]
    public class Key
    {
        public string Name;
        public string Id;

        public Value[] Values = new Value[0];

        public bool Exists(Language languageCode)
        {
            return Values.Any(x => x.Language == languageCode);
        }

        public string Get(Language languageCode)
        {
            // A missing language gives an empty string, not null; two values for the same language
            // make SingleOrDefault throw.
            var value = Values.SingleOrDefault(x => x.Language == languageCode);
            return value != null ? value.Text : string.Empty;
        }

        public void Set(Language languageCode, string text)
        {
            var value = Values.SingleOrDefault(x => x.Language == languageCode);
            if (value != null)
            {
                value.Text = text;
            }
            else
            {
                // For a new language, the array is copied into a list, extended by one and
                // replaced, so the old array object keeps its old contents.
                var values = new List<Value>(Values);
                values.Add(new Value
                {
                    Language = languageCode,
                    Text = text
                });
                Values = values.ToArray();
            }
        }
    }
}
