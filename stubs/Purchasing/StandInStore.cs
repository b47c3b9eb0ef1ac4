// Stand-in for Unity IAP: the store controller; declines payment unless UnityPurchasing.CompletePurchases is on.
using System;

namespace UnityEngine.Purchasing
{
    internal class StandInStore : IStoreController, IExtensionProvider
    {
        private readonly IStoreListener _listener;

        public StandInStore(IStoreListener listener, Product[] products)
        {
            _listener = listener;
            this.products = new ProductCollection(products);
        }

        public ProductCollection products { get; private set; }

        public void InitiatePurchase(Product product)
        {
            if (!UnityPurchasing.CompletePurchases)
            {
                _listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                return;
            }

            product.receipt = Guid.NewGuid().ToString("N");
            UnityPurchasing.Receipts[product.receipt] = product.definition.id;
            // Runs before InitiatePurchase returns and ignores the answer; Unity IAP calls back
            // later and keeps Pending purchases.
            _listener.ProcessPurchase(new PurchaseEventArgs(product));
        }
    }
}
