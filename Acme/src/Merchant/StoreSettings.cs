/*
 * Serializable settings object with a StartCurrency field that defaults to 100.
 */
using System;
using UnityEngine;

namespace Acme.Merchant
{
    [Serializable]
    public class StoreSettings 
    {
        public int StartCurrency = 100;
    }
}
