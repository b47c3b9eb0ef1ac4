/*
 * Serializable data for the store catalogue. Goods gives a sellable item its price, reward and
 * consumable flag. MarketUid links an internal uid to a store id for each platform, and MarketUids
 * and Subscribtions are inspector-edited arrays of these links. Lookups go through
 * MerchantArray.Get by internal uid, or through ByProduct by store id.
 */
using System;
using UnityEngine;

namespace Acme.Market
{
    /// <summary>
    /// One sellable entry: the Reward valuables are what the buyer receives, and Price is a float
    /// set in the inspector.
    /// </summary>
    [Serializable]
    public class Goods : Merchant.IUnique
    {
        [SerializeField]
        private string _uid;

        [SerializeField]
        private float _price;

        [SerializeField]
        private Merchant.Valuable[] _reward;

        /// <summary>
        /// Defaults to true, so new entries are consumable unless unticked in the inspector.
        /// </summary>
        [SerializeField]
        private bool _consumable = true;

        public string Uid { get { return _uid; } }
        public Merchant.Valuable[] Reward { get { return _reward; } }
        public float Price { get { return _price; } }
        public bool Consumable { get { return _consumable; } }
    }

    [CreateAssetMenu(menuName = "Acme/Market/Goods Database", fileName = "Goods")]
    public class GoodsList : Merchant.MerchantArray<Goods>
    {

    }

    /// <summary>
    /// Links an internal Uid to one store id per platform, with a fallback Price.
    /// </summary>
    [Serializable]
    public class MarketUid : Merchant.IUnique
    {
        [SerializeField]
        private string _uid;

        [SerializeField]
        private PlatformUid[] _market;

        [SerializeField]
        private float _price;

        public MarketUid(string uid, PlatformUid[] market, float price)
        {
            _uid = uid;
            _market = market;
            _price = price;
        }

        public string Uid { get { return _uid; } }

        /// <summary>
        /// Scans the platform entries in order and returns the Uid of the first Android one, or
        /// null when there is none.
        /// </summary>
        public string PlatformUid
        {
            get
            {
                foreach( var item in _market)
                {
                    if (item.Platform == MarketPlatform.Android)
                    {
                        return item.Uid;
                    }
                }
                return null;
            }
        }

        public PlatformUid[] Market { get { return _market; } }

        public float Price { get { return _price; } }

    }

    [CreateAssetMenu(menuName = "Acme/Market/MarketUid Database", fileName = "MarketUid")]
    public class MarketUids : Merchant.MerchantArray<MarketUid>
    {
        /// <summary>
        /// Reverse lookup from a store id to its entry; it compares against the Android id and
        /// returns null when no entry matches.
        /// </summary>
        public MarketUid ByProduct( string productUid )
        {
            return Array.Find(_list, x => x.PlatformUid.Equals(productUid));
        }
    }

    /// <summary>
    /// A store id paired with the platform it belongs to.
    /// </summary>
    [Serializable]
    public class PlatformUid
    {
        [SerializeField]
        private string _uid;

        [SerializeField]
        private MarketPlatform _platform;

        public PlatformUid(string uid, MarketPlatform platform)
        {
            _uid = uid;
            _platform = platform;
        }

        public string Uid { get { return _uid; } }
        public MarketPlatform Platform { get { return _platform; } }

    }

    /// <summary>
    /// Subscription entries reuse MarketUid, so they share its uid-to-store-id mapping.
    /// </summary>
    [CreateAssetMenu(menuName = "Acme/Market/Subscribtions Database", fileName = "Subscribtions")]
    public class Subscribtions : Merchant.MerchantArray<MarketUid>
    {

    }
}
