/*
 * Flat ScriptableObject store of localization keys, with parallel arrays of languages and their
 * codes. Keys are looked up by name or id. New keys get one empty value per language and a random
 * id not used by any other key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Acme.Localization.Enums;
using Acme.Utils;
using ModestTree;
using UnityEngine;

namespace Acme.Localization
{
    [CreateAssetMenu(menuName = "Acme/Localization/Database", fileName = "Localization")]
    public class PlainLocalizationData : ScriptableObject
    {
        [SerializeField] private Language[] _languages;

        /// <summary>
        /// Parallel to _languages: the code at index i belongs to the language at index i.
        /// </summary>
        [SerializeField] private string[] _codes;

        [SerializeField] private List<Key> _keys;

        public string Spreadsheet = string.Empty;

        public Language[] Languages => _languages;

        public List<Key> Keys => _keys;

        public string Code(Language language)
        {
            // With languages [English, Russian] and codes ["en","ru"], Russian maps to "ru". An
            // unknown language gives index -1, and the indexer throws.
            return _codes[Array.IndexOf(_languages, language)];
        }

        public Language Language(string code)
        {
            return _languages[Array.IndexOf(_codes, code)];
        }


        public Key Get(string uid)
        {
            // Throws when no key, or more than one key, has the id; FindById returns null when
            // none match.
            return _keys.Single(key => key.Id == uid);
        }

        public Key FindById(string uid)
        {
            return _keys.SingleOrDefault(key => key.Id == uid);
        }
        
        public Key Find(string search)
        {
            return _keys.SingleOrDefault(key => key.Name == search);
        }

        public void Add(Key key)
        {
            // Names are checked before ids, so a key that duplicates both is reported by name.
            if (Find(key.Name)==null)
            {
                if(_keys.Any(k=>k.Id == key.Id))
                    throw new ArgumentException($"Key with id \"{key.Id}\" is exists");
                
                _keys.Add(key);
            }
            else
            {
                throw new ArgumentException($"Key wit name \"{key.Name}\" is exists");
            }
        }

        public void Add(string key)
        {
            // Only the name is checked, since the id comes from GenerateId.
            Assert.That(Find(key)==null, $"Key \"{key}\" already exists");
            var values = new Value[_languages.Length];
            for (int i = 0, count = _languages.Length; i < count; i++)
            {
                values[i] = new Value
                {
                    Language = _languages[i],
                    Text = string.Empty
                };
            }

            Keys.Add(new Key
            {
                Name = key,
                Id = GenerateId(),
                Values = values
            });
        }
        
        private string GenerateId()
        {
            // Same retry scheme as in LocalizationData, but uniqueness is checked against this
            // flat key list.
            var attempt = 0;

            while (true)
            {
                var id = StringRandom.Get(24);
                if (++attempt > 100)
                    id = StringRandom.Get(32);
                if (FindById(id) == null)
                    return id;
            }
        }
    }
}
