/*
 * Holds one node of a serializable tree of localization keys, where each Domain has a name, child
 * domains and its own keys. Lookups by name or id check the node's own keys first and then recurse
 * into the children. Path walks an existing chain of names, and AddPath creates any missing links
 * along it. Deserialize flattens the whole subtree into text, one line per key, with each line
 * prefixed by its dotted domain path.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Acme.Localization.Enums;
using ModestTree;

namespace Acme.Localization
{
    [Serializable]
    public class Domain
    {
        public string Name;

        public List<Domain> Domains = new List<Domain>();
        public List<Key> Keys = new List<Key>();

        public bool Exists(string key)
        {
            // Depth-first: true if any key at this level, or at any depth below, has that name.
            return Keys.Any(x => x.Name == key) ||
                   Domains.Any(d => d.Exists(key));
        }

        public Key Find(string key)
        {
            // SingleOrDefault throws when two keys at this level share the name. The child search
            // also throws if more than one child subtree returns a match, so duplicate names
            // across siblings are an error, not a first-wins pick.
            var inner = Keys.SingleOrDefault(x => x.Name == key);
            if (inner == null)
                inner = Domains.Select(d => d.Find(key)).SingleOrDefault(k => k!=null);
            return inner;
        }

        public Key FindById(string id)
        {
            // Same search order and duplicate rule as Find, matched on Id instead of Name.
            var inner = Keys.SingleOrDefault(x => x.Id == id);
            if (inner == null)
                inner = Domains.Select(d => d.FindById(id)).SingleOrDefault(k => k!=null);
            return inner;
        }

        public void Add(string name, string id, Language[] languages)
        {
            // Name uniqueness is checked across the whole subtree below this domain, not just this
            // level; ids are not checked here.
            Assert.That(!Exists(name), $"Key \"{name}\" already exists");
            // One Value with empty text per language, in the order of the languages array.
            var values = new Value[languages.Length];
            for (int i = 0, count = languages.Length; i < count; i++)
            {
                values[i] = new Value
                {
                    Language = languages[i],
                    Text = string.Empty
                };
            }

            Keys.Add(new Key
            {
                Name = name,
                Id = id,
                Values = values
            });
        }

        public Domain Path(params string[] domains)
        {
            // The first name may be this domain itself or a direct child, and each later name must
            // be a child of the previous one. E.g. on "ui" with child "menu", Path("ui","menu")
            // matches this, recurses with ["menu"], finds the child and returns it. An empty array
            // throws on domains[0].
            var domain = Name == domains[0]
                ? this
                : Domains.FirstOrDefault(d => d.Name == domains[0]);

            // Stops with null at the first missing name, or returns the node once the last name
            // has matched.
            if (domain == null || domains.Length == 1) return domain;
            var result = new string[domains.Length-1];
            for (var i = 1; i < domains.Length; i++)
            {
                result[i-1] = domains[i];
            }
            return domain.Path(result);
        }

        /// <summary>
        /// Unlike Path, the first name is always taken as a child of this domain, never this domain
        /// itself; missing children are created and appended.
        /// </summary>
        public Domain AddPath(params string[] domains)
        {
            var domain = Domains.FirstOrDefault(d => d.Name == domains[0]);
            if (domain == null)
            {
                domain = new Domain {Name = domains[0]};
                Domains.Add(domain);
            }
            if (domains.Length==1) return domain;
            var result = new string[domains.Length - 1];
            for (var i = 1; i < domains.Length; i++)
            {
                result[i - 1] = domains[i];
            }
            return domain.AddPath(result);
        }

        public void Deserialize(StringBuilder builder, string path)
        {
            using (var domainEnumerator = Domains.GetEnumerator())
            {
                while (domainEnumerator.MoveNext())
                {
                    // The child's prefix extends the current one with its name and a dot, so
                    // nesting gives prefixes like "a.b.".
                    domainEnumerator.Current.Deserialize(builder, $"{path}{domainEnumerator.Current.Name}.");
                }
            }

            using (var keyEnumerator = Keys.GetEnumerator())
                while (keyEnumerator.MoveNext())
                {
                    // Child domains are written before this domain's own keys. Each line is path,
                    // name, "[id];", then each value's text followed by ";", then a newline. E.g.
                    // path "ui.", key "ok", id "a1" and texts "OK","Да" give "ui.ok[a1];OK;Да;".
                    builder.Append(path).Append(keyEnumerator.Current.Name).Append("[").Append(keyEnumerator.Current.Id).Append("]").Append(";");
                    using (var valueEnumerator = ((IEnumerable<Value>)keyEnumerator.Current.Values).GetEnumerator())
                        while (valueEnumerator.MoveNext())
                            builder.Append(valueEnumerator.Current.Text).Append(";");
                    builder.Append("\n");
                }
        }
    }
}
