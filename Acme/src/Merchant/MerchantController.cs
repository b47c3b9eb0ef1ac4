/*
 * Runs purchases that trade currency for products. Buy checks that every currency amount in the
 * price is held, takes the currency, gives the products, records LastPurchase and then calls the
 * optional handler. A purchase can be passed directly or found by uid through the injected
 * IGet<Purchase>.
 */
using Acme.Merchant;
using System;
using System.Linq;

namespace Acme.Merchant
{
    public class MerchantController
    {
        #region Fields

        private readonly MerchantInventory _inventory;
        private readonly IGet<Purchase> _purchases;

        #endregion

        public MerchantController(MerchantInventory inventory, IGet<Purchase> _purchases)
        {
            _inventory = inventory;
            this._purchases = _purchases;
        }

        public Purchase LastPurchase
        {
            get; private set;
        }

        /// <summary>
        /// Returns false and changes nothing when the price is not affordable. Currency is taken
        /// before products are given.
        /// </summary>
        public bool Buy(Purchase purchase, Action<Purchase> handler = null)
        {
            if ( !IsAffordable(purchase))
            {
                return false;
            }

            _inventory.Take(purchase.Price.Currency);
            _inventory.Give(purchase.Products);

            // Set only after a successful buy, so it keeps the previous purchase when a buy fails.
            LastPurchase = purchase;
            if ( handler != null)
            {
                handler(purchase);
            }

            return true;
        }

        public bool Buy(string uid, Action<Purchase> handler = null)
        {
            return Buy(_purchases.Get(uid), handler);
        }

        public int Count(string uid)
        {
            return _inventory.Count(_inventory.Find(uid));
        }

        public Purchase Find(string uid)
        {
            return _purchases.Get(uid);
        }

        public int Count(Product uid)
        {
            return _inventory.Count(uid);
        }

        /// <summary>
        /// True when each currency entry is covered; for example, a price of 50 coins against 30
        /// held is false. An empty currency array is always affordable.
        /// </summary>
        public bool IsAffordable(Purchase purchase)
        {
            return purchase.Price.Currency.All(currency => _inventory.Count(currency.Product) >= currency.Amount);
        }
    }
}
