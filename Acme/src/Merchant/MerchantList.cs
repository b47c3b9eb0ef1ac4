/*
 * Inspector-edited List of uniquely identified entries, with lookup by Uid.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Acme.Merchant
{
    public class MerchantList<T> : ScriptableObject where T : IUnique
    {
        [SerializeField] protected List<T> _list;

        /// <summary>
        /// Returns the first matching entry, or default.
        /// </summary>
        public T Get(string uid)
        {
            return _list.Find(x => x.Uid.Equals(uid));
        }

        public int IndexOf(string uid)
        {
            return _list.IndexOf(Get(uid));
        }

        public string[] Uids
        {
            get { return _list.Select(item => item.Uid).ToArray(); }
        }

        /// <summary>
        /// Returns the live list, so callers can change its contents.
        /// </summary>
        public List<T> All
        {
            get { return _list; }
        }
    }
}
