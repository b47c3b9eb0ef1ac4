/*
 * ScriptableObject store of localization keys, organized as a tree of Domain nodes and marked
 * obsolete. Lookups accept dotted domain paths such as "ui.menu" and "domain:key" strings. AddKey
 * creates any missing domains along the path and assigns a random id not held in any domain.
 * Deserialize flattens every domain into one text block via Domain.Deserialize.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Acme.Localization.Enums;
using Acme.Utils;
using ModestTree;
using UnityEngine;
using Assert = UnityEngine.Assertions.Assert;

namespace Acme.Localization
{
    [CreateAssetMenu(menuName = "Acme/Localization/Data", fileName = "Localization[Obsolete]")]
    [Obsolete]
    public class LocalizationData : ScriptableObject
    {
        [SerializeField] private Language[] _languages;

        [SerializeField] private List<Domain> _domains;

        public Language[] Languages
        {
            get { return _languages; }
        }

        public List<Domain> Domains
        {
            get { return _domains; }
        }

        public Key Get(string searchDomain, string searchKey)
        {
            var domain = Find(searchDomain);
            return domain == null ? null : domain.Find(searchKey);
        }

        public Key Get(string search)
        {
            // Same colon format as LocalizationCache.Find; input without a colon throws on
            // paths[1].
            var paths = search.Split(':');
            return Get(paths[0], paths[1]);
        }


        public Domain Find(string domain)
        {
            // A plain name matches only top-level domains, and SingleOrDefault throws if two share
            // it.
            if (!domain.Contains("."))
                return Domains.SingleOrDefault(x => x.Name == domain);

            var domains = domain.Split('.');
            // Every top-level domain is tried with the full path. Because Domain.Path also accepts
            // a child for the first name, a top domain with a child "ui" can match "ui.menu" as
            // well as one named "ui", and more than one match throws.
            var root = Domains.SingleOrDefault(x => x.Path(domains) != null);
            // Path is walked a second time to return the node itself.
            return root?.Path(domains);
        }

        public Domain FindById(string id)
        {
            // Returns the top-level domain whose subtree holds the id, not the domain that
            // directly contains it.
            for (int i = 0, count = Domains.Count; i < count; i++)
            {
                if (Domains[i].FindById(id) != null) return Domains[i];
            }

            return null;
        }

        public Key FindKeyById(string id)
        {
            for (int i = 0, count = Domains.Count; i < count; i++)
            {
                var result = Domains[i].FindById(id);
                if (result != null) return result;
            }

            return null;
        }

        /// <summary>
        /// The new key gets one empty value per language in _languages.
        /// </summary>
        public void AddKey(string domain, string key)
        {
            var target = Find(domain);
            if (target == null)
                target = AddDomain(domain);


            target.Add(key, GenerateId(), _languages);
        }

        public Domain AddDomain(string domain)
        {
            if (!domain.Contains("."))
            {
                // A plain name is always appended at top level, with no check for an existing
                // domain of that name.
                var target = new Domain {Name = domain};
                Domains.Add(target);
                return target;
            }

            var domains = domain.Split('.');
            // Only the first segment is looked up among top-level domains. When it is absent, the
            // whole chain is built new: "a.b.c" creates a, then b under a, then c under b, and
            // returns c.
            var level = Find(domains[0]);
            if (level == null)
            {
                level = new Domain {Name = domains[0]};
                Domains.Add(level);
                for (int i = 1; i < domains.Length; i++)
                {
                    var newLevel = new Domain {Name = domains[i]};
                    level.Domains.Add(newLevel);
                    level = newLevel;
                }

                return level;
            }

            var result = new string[domains.Length-1];
            for (int i = 1; i < domains.Length; i++)
            {
                result[i-1] = domains[i];
            }
            // Otherwise the rest of the path is resolved or created below the existing top domain.
            return level.AddPath(result);
        }

        private string GenerateId()
        {
            // Tries ids from StringRandom.Get(24) until FindById finds no domain holding one. From
            // the 101st attempt on, Get(32) is used instead. The loop has no upper bound.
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

        public string Deserialize()
        {
            var builder = new System.Text.StringBuilder();
            foreach (var domain in _domains)
            {
                // Each top domain starts its prefix with its own name and a dot.
                domain.Deserialize(builder, $"{domain.Name}.");
            }

            return builder.ToString();
        }
    }
}
