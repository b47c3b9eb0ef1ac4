// Stand-in for Unity IAP: initializes the stand-in store, which answers unpaid unless a test sets CompletePurchases.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
    public static class UnityPurchasing
    {
        // Receipts issued by the stand-in, by receipt, with the product id they were issued for.
        internal static readonly Dictionary<string, string> Receipts = new Dictionary<string, string>();

        public static bool CompletePurchases { get; set; }

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            var store = new StandInStore(listener, builder.Products.Select(x => new Product(x)).ToArray());
            listener.OnInitialized(store, store);
        }
    }
}
