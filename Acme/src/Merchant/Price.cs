/*
 * Serializable cost: the currency amounts that MerchantController checks and takes.
 */
using System;

namespace Acme.Merchant
{
    [Serializable]
    public class Price
    {
        public Valuable[] Currency;
    }
}
