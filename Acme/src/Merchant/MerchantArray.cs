/*
 * Inspector-edited array of uniquely identified entries, with lookup by Uid.
 */
using System;
using System.Linq;
using UnityEngine;

namespace Acme.Merchant
{
    public class MerchantArray<T> : ScriptableObject where T : IUnique
    {
        [SerializeField] protected T[] _list;

        /// <summary>
        /// Returns the first entry whose Uid matches, or default when none does.
        /// </summary>
        public T Get(string uid)
        {
            return Array.Find(_list, x => x.Uid.Equals(uid));
        }

        /// <summary>
        /// Gives -1 when no entry matches.
        /// </summary>
        public int IndexOf(string uid)
        {
            return Array.IndexOf(_list, Get(uid));
        }

        public string[] Uids
        {
            get { return _list.Select(item => item.Uid).ToArray(); }
        }

        public T[] All
        {
            get { return _list; }
        }
    }
}
