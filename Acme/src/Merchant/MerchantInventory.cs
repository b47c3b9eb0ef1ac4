/*
 * Keeps product counts in an IDataService and tells listeners when a count changes. Each count is
 * stored as an int under the key "acme.merchant." plus the product uid and defaults to 0. Give,
 * Take and Set write that key, save, and then call Announce with the new total. Triggers
 * registered for a product uid get that total. DynamicProducts and DynamicPurchases add entries
 * created at runtime behind the asset databases.
 */
using Acme.Merchant;
using System;
using System.Linq;
using System.Collections.Generic;
using Acme.Cloud.DataService.Interfaces;

namespace Acme.Merchant
{
    public class MerchantInventory
    {
        /// <summary>
        /// A listener bound to a product; it is matched by Uid, not by reference.
        /// </summary>
        public class Trigger
        {
            public Product Target;
            public Action<Product, int> Callback;
        }

        #region Fields

        private readonly IGet<Product> _products;
        private readonly IDataService _dataService;

        private readonly List<Trigger> _triggers = new List<Trigger>();

        #endregion

        /// <summary>
        /// Loads the data service here, so stored counts can be read before the first Count call.
        /// </summary>
        public MerchantInventory(IGet<Product> products, IDataService dataService)
        {
            _products = products;
            _dataService = dataService;
            _dataService.Load();

        }

        public Product Find(string uid)
        {
            return _products.Get(uid);
        }

        /// <summary>
        /// Adds to the stored count: with 3 stored, Give(p, 2) stores 5 and announces 5. A zero or
        /// negative quantity does nothing.
        /// </summary>
        public void Give(Product product, int quantity)
        {
            if (quantity <= 0)
            {
                return;
            }

            var count = _dataService.GetInt(Uid(product), 0);
            _dataService.SetInt(Uid(product), quantity + count);
            _dataService.Save();

            Announce(product, quantity + count);
        }

        /// <summary>
        /// Returns false without writing when the quantity is not positive or is more than the
        /// count held. With 5 held, Take(p, 3) stores 2 and announces 2.
        /// </summary>
        public bool Take(Product product, int quantity)
        {
            if (quantity <= 0 || Count(product) < quantity)
            {
                return false;
            }

            var count = _dataService.GetInt(Uid(product), 0);
            _dataService.SetInt(Uid(product), count - quantity);
            _dataService.Save();

            Announce(product, count - quantity);

            return true;
        }

        /// <summary>
        /// Gives each entry in turn, so each entry saves and announces separately.
        /// </summary>
        public void Give(Valuable[] valuables)
        {
            foreach (var valuable in valuables)
            {
                Give(valuable.Product, valuable.Amount);
            }
        }

        /// <summary>
        /// Checks every entry against its current count before taking anything. The result is true
        /// only when each Take also succeeds.
        /// </summary>
        public bool Take(Valuable[] valuables)
        {
            if (!valuables.All(valuable => Count(valuable.Product) >= valuable.Amount))
            {
                return false;
            }

            var result = true;
            foreach (var valuable in valuables)
            {
                result &= Take(valuable.Product, valuable.Amount);
            }

            return result;
        }

        public int Count(Product product)
        {
            return _dataService.GetInt(Uid(product), 0);
        }

        public bool Has(Product product)
        {
            return Count(product) > 0;
        }

        /// <summary>
        /// Overwrites the count with no range check, then saves and announces the new value.
        /// </summary>
        public void Set(Product product, int quantity)
        {
            _dataService.SetInt(Uid(product), quantity);
            _dataService.Save();

            Announce(product, quantity);
        }

        /// <summary>
        /// Builds the storage key; products with the same uid share one count.
        /// </summary>
        private static string Uid(Product product)
        {
            return "acme.merchant." + product.Uid;
        }

        /// <summary>
        /// Iterates over a copy, so callbacks can add or remove triggers while it runs. Every
        /// trigger whose target uid matches is called with the new total.
        /// </summary>
        public void Announce( Product product, int amount )
        {
            var triggers = _triggers.ToArray();
            var count = triggers.Length;
            for ( var i = 0; i < count; i++ )
            {
                if (triggers[i].Target.Uid ==  product.Uid)
                {
                    triggers[i].Callback(product, amount);
                }
            }
        }

        /// <summary>
        /// Duplicates are allowed; adding the same callback twice makes it fire twice.
        /// </summary>
        public void AddTrigger(Product product, Action<Product, int> callback)
        {
            _triggers.Add(new Trigger { Target = product, Callback = callback });
        }

        /// <summary>
        /// Removes every trigger with this product uid and an equal delegate.
        /// </summary>
        public void RemoveTrigger(Product product, Action<Product, int> callback)
        {
            _triggers.RemoveAll(x => x.Target.Uid == product.Uid && x.Callback == callback);
        }
    }

    /// <summary>
    /// Product source that checks the Products asset first and then a runtime list filled by Add.
    /// </summary>
    public class DynamicProducts : IGet<Product>
    {
        private readonly List<Product> _dynamic = new List<Product>();
        private readonly Products _products;
        public DynamicProducts(Products products)
        {
            _products = products;
        }

        public Product Get(string uid)
        {
            return _products.Get(uid) ?? _dynamic.Find(x => x.Uid == uid);
        }

        /// <summary>
        /// Looks only at runtime-added products, not the asset.
        /// </summary>
        public bool Contains(string uid)
        {
            return _dynamic.Any(x => x.Uid == uid);
        }

        /// <summary>
        /// Does not check for an existing uid; Get returns the asset entry, or the first dynamic
        /// match, when there are duplicates.
        /// </summary>
        public Product Add(string uid)
        {
            var product = new Product(uid);
            _dynamic.Add(product);
            return product;
        }

        /// <summary>
        /// Returns how many runtime products were removed.
        /// </summary>
        public int Remove(string uid)
        {
            return  _dynamic.RemoveAll(x => x.Uid == uid);
        }
    }

    /// <summary>
    /// Purchase source that checks the Purchases asset first, then the public Dynamic list.
    /// </summary>
    public class DynamicPurchases : IGet<Purchase>
    {
        private readonly Purchases _purchases;
        public readonly List<Purchase> Dynamic = new List<Purchase>();

        public DynamicPurchases(Purchases purchases)
        {
            _purchases = purchases;
        }

        public Purchase Get(string uid)
        {
            return _purchases.Get(uid) ?? Dynamic.Find(x => x.Uid == uid);
        }
    }
}
