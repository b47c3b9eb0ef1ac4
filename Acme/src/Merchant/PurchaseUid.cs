/*
 * Serializable wrapper holding a single read-only uid string.
 */
using System;
using UnityEngine;

namespace Acme.Merchant
{
    [Serializable]
    public class PurchaseUid
    {
        [SerializeField] private string _uid;

        public string Uid
        {
            get { return _uid; }
        }
    }
}
