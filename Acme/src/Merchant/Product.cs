/*
 * A product identified only by its Uid, and the inspector-edited database that holds products.
 */
using System;
using UnityEngine;

namespace Acme.Merchant
{
    [Serializable]
    public class Product : IUnique
    {
        [SerializeField]
        private string _uid;

        /// <summary>
        /// Declaring Product(string) removes the implicit parameterless constructor, so one is
        /// written out.
        /// </summary>
        public Product()
        {

        }

        public Product( string uid)
        {
            _uid = uid;
        }

        public string Uid { get { return _uid; } }
    }

    [CreateAssetMenu(menuName = "Acme/Merchant/Products Database", fileName="Products")]
    public class Products : MerchantList<Product>, IGet<Product>
    {
        /// <summary>
        /// Explicit implementation that forwards to MerchantList.Get.
        /// </summary>
        Product IGet<Product>.Get(string uid)
        {
            return Get(uid);
        }
    }
}
