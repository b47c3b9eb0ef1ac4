/*
 * Serializable pairing of a Product with an Amount, used for prices and rewards.
 */
using System;

namespace Acme.Merchant
{
    [Serializable]
    public class Valuable
    {
        public Product Product;
        public int Amount;
    }
}
