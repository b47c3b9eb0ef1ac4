/*
 * Memoizes lookups against a LocalizationData asset: domains by dotted path, keys by id, and keys
 * by domain and name. FindDomain and FindById cache their result even when it is null, so a miss
 * is never retried. Find stores only keys it actually found.
 */
using System;
using System.Collections.Generic;
using Acme.Localization.Interfaces;
using Zenject;

namespace Acme.Localization
{
    public class LocalizationCache
    {
        private readonly LocalizationData _data;
        private readonly ILocalizationLanguage _language;

        [NonSerialized] private readonly Dictionary<string, Domain> _cachedDomain = new Dictionary<string, Domain>();
        [NonSerialized] private readonly Dictionary<string, Key> _cachedKey = new Dictionary<string, Key>();
        [NonSerialized] private readonly Dictionary<string, Key> _cachedId = new Dictionary<string, Key>();

        [Inject]
        public LocalizationCache(LocalizationData data)
        {
            _data = data;
        }

        public Key Find(string search)
        {
            if (_cachedKey.ContainsKey(search)) return _cachedKey[search];
            // Input must contain a colon: the text before the first colon is the domain path and
            // the text after it is the key. With no colon, paths[1] throws
            // IndexOutOfRangeException.
            var paths = search.Split(':');
            return Find(paths[0], paths[1]);
        }

        public Key Find(string searchDomain, string searchKey)
        {
            var domain = FindDomain(searchDomain);

            if (domain != null)
            {
                var key = domain.Find(searchKey);

                if (key != null)
                {
                    // Stored under "domain.key" as built by Concat.
                    _cachedKey[Concat(searchDomain, searchKey)] = key;
                    return key;
                }
            }

            return null;
        }

        public Domain FindDomain(string search)
        {
            if (_cachedDomain.ContainsKey(search)) return _cachedDomain[search];
            // A null result is stored too, so a domain added to the data later stays unseen here
            // for the same path.
            return _cachedDomain[search] = _data.Find(search);
        }

        private string Concat(string domain, string key)
        {
            return domain + "." + key;
        }

        public Key FindById(string id)
        {
            if (_cachedId.ContainsKey(id)) return _cachedId[id];
            // Same caching rule as FindDomain: a missing id is remembered as null.
            return _cachedId[id] = _data.FindKeyById(id);
        }
    }
}
