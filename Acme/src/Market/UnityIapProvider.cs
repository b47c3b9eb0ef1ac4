using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Security;
using System;
using System.Linq;
using System.Collections.Generic;
using Acme.Merchant;
using Product = UnityEngine.Purchasing.Product;

namespace Acme.Market
{
    public class UnityIapProvider : IStoreListener, IMarketProvider
    {
        #region Fields

        private IStoreController _storeController;
        private IExtensionProvider _storeExtensionProvider;

        private readonly GoodsList _goods;
        private readonly Subscribtions _subscribtions;
        private readonly MerchantInventory _inventory;

        private readonly MarketUids _uids;
        private readonly List<MarketUid> _awaitGoods = new List<MarketUid>();
        private readonly List<MarketUid> _awaitSubscribtions = new List<MarketUid>();

        private Action<MarketUid> _onCompleteGoods;
        private Action<MarketUid> _onCompleteSubscribtion;
        private Action _onReturn;

        private CrossPlatformValidator validator;

        #endregion

        public UnityIapProvider(MarketUids uids, GoodsList goods, Subscribtions subscribtions, MerchantInventory inventory)
        {
            _uids = uids;
            _goods = goods;
            _subscribtions = subscribtions;
            _inventory = inventory;
        }

        public void Listen(Action<MarketUid> onGoods, Action<MarketUid> onSubscribtion)
        {
            OnCompleteGoods = onGoods;
            OnCompleteSubscribtion = onSubscribtion;
        }

        public void Unlisten()
        {
            OnCompleteGoods = null;
            OnCompleteSubscribtion = null;
        }

        public void Initialize()
        {
            if (IsInitialized)
            {
                return;
            }

            Debug.Log( "--------------[UnityIapProvider].Initialize()");

            var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
            foreach (var goods in Goods.All)
            {
                builder.AddProduct(Uids.Get(goods.Uid).PlatformUid, goods.Consumable ? ProductType.Consumable : ProductType.NonConsumable);
            }

            foreach (var subscribesion in Subscribtions.All)
            {
                builder.AddProduct(Uids.Get(subscribesion.Uid).PlatformUid, ProductType.Subscription);
            }

            UnityPurchasing.Initialize(this, builder);
            this.validator = new CrossPlatformValidator(GooglePlayTangle.Data(), AppleTangle.Data(), Application.identifier);
        }

        public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
        {
            StoreController = controller;
            StoreExtensionProvider = extensions;

            foreach (var p in controller.products.all)
            {
                if (p.definition.type != ProductType.NonConsumable)
                {
                    continue;
                }

                var marketUid = Uids.ByProduct(p.definition.id);
                var product = Inventory.Find(marketUid.Uid);
                Inventory.Set(product, Inventory.Has(product) ? 1 : p.hasReceipt ? 1 : 0);
            }
        }
 
        public void OnInitializeFailed(InitializationFailureReason error)
        {
            Debug.LogError("IAP Error-----: " + error);
        }

        public PurchaseProcessingResult ProcessPurchase( PurchaseEventArgs args)
        {
            var uid = args.purchasedProduct.definition.id;

#if !UNITY_EDITOR
            if (!Validate(args))
            {
                if (OnReturn != null)
                {
                    OnReturn();
                }

                return PurchaseProcessingResult.Complete;
            }
#endif

            foreach (var awaitGoods in AwaitGoods)
            {
                if (awaitGoods.PlatformUid != uid)
                {
                    continue;
                }

                OnCompleteGoods(awaitGoods);
                AwaitGoods.Remove(awaitGoods);
                SendAnalytics(awaitGoods, args);

                if (OnReturn != null)
                {
                    OnReturn();
                }

                return PurchaseProcessingResult.Complete;
            }

            foreach (var awaitSubscribtion in AwaitSubscribtions)
            {
                if (awaitSubscribtion.PlatformUid != uid)
                {
                    continue;
                }

                OnCompleteSubscribtion(awaitSubscribtion);
                AwaitSubscribtions.Remove(awaitSubscribtion);
                SendAnalytics(awaitSubscribtion, args);

                if (OnReturn != null)
                {
                    OnReturn();
                }

                return PurchaseProcessingResult.Complete;
            }

            var unknown = Uids.All.FirstOrDefault( x=> x.PlatformUid == uid);

            if (unknown != null)
            {
                OnCompleteGoods(unknown);
                SendAnalytics(unknown, args);
                if (OnReturn != null)
                {
                    OnReturn();
                }

                return PurchaseProcessingResult.Complete;
            }

            Debug.LogError("No marketuid for \"" + uid + "\"");
            if (OnReturn != null)
            {
                OnReturn();
            }

            return PurchaseProcessingResult.Pending;
        }

        private void SendAnalytics( MarketUid uid, PurchaseEventArgs args)
        {
            var item = Goods.Get(uid.Uid);
        }

        private bool Validate(PurchaseEventArgs args)
        {
            var validator = new CrossPlatformValidator(GooglePlayTangle.Data(), AppleTangle.Data(), Application.identifier);
            try
            {
                IPurchaseReceipt[] result = validator.Validate(args.purchasedProduct.receipt);
                return true;
            }
            catch (IAPSecurityException)
            {
                Debug.Log("Invalid receipt, not unlocking content");
                return false;
            }
            catch(Exception e) {
                return false;
            }
        }

        public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
        {
            Debug.Log(string.Format( "OnPurchaseFailed: FAIL. Products: {0}, PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));

            if (OnReturn != null)
            {
                OnReturn();
            }
        }

        #region Accessors

        private bool IsInitialized
        {
            get { return StoreController != null && StoreExtensionProvider != null; }
        }

        public IStoreController StoreController
        {
            get { return _storeController; }
            set { _storeController = value; }
        }

        public IExtensionProvider StoreExtensionProvider
        {
            get { return _storeExtensionProvider; }
            set { _storeExtensionProvider = value; }
        }

        public GoodsList Goods
        {
            get { return _goods; }
        }

        public Subscribtions Subscribtions
        {
            get { return _subscribtions; }
        }

        public MerchantInventory Inventory
        {
            get { return _inventory; }
        }

        public MarketUids Uids
        {
            get { return _uids; }
        }

        public List<MarketUid> AwaitGoods
        {
            get { return _awaitGoods; }
        }

        public List<MarketUid> AwaitSubscribtions
        {
            get { return _awaitSubscribtions; }
        }

        public Action<MarketUid> OnCompleteGoods
        {
            get { return _onCompleteGoods; }
            set { _onCompleteGoods = value; }
        }

        public Action<MarketUid> OnCompleteSubscribtion
        {
            get { return _onCompleteSubscribtion; }
            set { _onCompleteSubscribtion = value; }
        }

        public Action OnReturn
        {
            get { return _onReturn; }
            set { _onReturn = value; }
        }
        #endregion

        #region Methods

        public void Buy(MarketUid uid, Action onReturn = null)
        {
            if (IsInitialized)
            {
                AwaitGoods.Add(uid);
                Product product = StoreController.products.WithID(uid.PlatformUid);
                if (product != null && product.availableToPurchase)
                {
                    OnReturn = onReturn;
                    StoreController.InitiatePurchase(product);
                }
                else
                {
                    Debug.Log("UnityIAP----BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
                }
            }
            else
            {
                Debug.Log("UnityIAP-----BuyProductID FAIL. Not initialized.");
            }
        }

        public bool IsBuyProduct(MarketUid item)
        {
            var p = StoreController.products.WithID(item.PlatformUid);

            if (p == null || string.IsNullOrEmpty(p.receipt))
                return false;

            IPurchaseReceipt[] result = validator.Validate(p.receipt);
            foreach (IPurchaseReceipt r in result)
            {
                if (r.productID.Equals(item.PlatformUid))
                {
                    var googleReceipt = r as GooglePlayReceipt;
                    return googleReceipt != null ? googleReceipt.purchaseState == GooglePurchaseState.Purchased : false;
                }
            }

            return false;
        }

        public void Subscribe(MarketUid uid)
        {
            AwaitSubscribtions.Add(uid);
            Product product = StoreController.products.WithID(uid.PlatformUid);
            StoreController.InitiatePurchase(product);
        }

        public void Restore()
        {
            if (!IsInitialized)
            {
                Debug.Log("RestorePurchases FAIL. Not initialized.");
                return;
            }
        }

        public string Price(MarketUid uid)
        {
            if (IsInitialized)
            {
                var product = StoreController.products.WithStoreSpecificID(uid.PlatformUid);

                return product.metadata.localizedPriceString;
            }
            else
            {
                return "$" + uid.Price;
            }
        }

        public decimal PriceDecimal(MarketUid uid)
        {
            if (IsInitialized)
            {
                var product = StoreController.products.WithStoreSpecificID(uid.PlatformUid);

                return product.metadata.localizedPrice;
            }
            else
            {
                return (decimal) uid.Price;
            }
        }

        public string CurencyCode(MarketUid uid)
        {
            if (IsInitialized)
            {
                var product = StoreController.products.WithStoreSpecificID(uid.PlatformUid);

                return product.metadata.isoCurrencyCode;
            }
            else
            {
                return "$";
            }
        }

        public string LocalizedCurrency(MarketUid uid)
        {
            if (IsInitialized)
            {
                var product = StoreController.products.WithStoreSpecificID(uid.PlatformUid);

                var price = product.metadata.localizedPriceString;
                var amount = product.metadata.localizedPrice;
                return price.Replace(amount.ToString(), string.Empty);
            }
            else
            {
                return "$";
            }
        }

        #endregion
    }
}
