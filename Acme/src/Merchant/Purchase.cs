/*
 * A purchase recipe: a price in currency valuables and the product valuables given in return, with
 * an inspector-edited database of recipes.
 */
using System;
using UnityEngine;

namespace Acme.Merchant
{
    [Serializable]
    public class Purchase : IUnique
    {
        [SerializeField] private string _uid;
        /// <summary>
        /// Given through MerchantInventory.Give once the price is taken.
        /// </summary>
        public Valuable[] Products;
        /// <summary>
        /// Checked by MerchantController.IsAffordable and taken before the products are given.
        /// </summary>
        public Price Price;

        public Purchase()
        {
        }

        public Purchase(string uid, Valuable[] products, Price price)
        {
            _uid = uid;
            Price = price;
            Products = products;
        }

        public string Uid
        {
            get { return _uid; }
        }
    }

    [CreateAssetMenu(menuName = "Acme/Merchant/Purchases Database", fileName="Purchases")]
    public class Purchases : MerchantArray<Purchase>
    {

    }
}
