// Stand-in for Unity IAP: a validated Google Play receipt.
namespace UnityEngine.Purchasing.Security
{
    public class GooglePlayReceipt : IPurchaseReceipt
    {
        internal GooglePlayReceipt(string productID)
        {
            this.productID = productID;
        }

        public string productID { get; private set; }

        public GooglePurchaseState purchaseState
        {
            get { return GooglePurchaseState.Purchased; }
        }
    }
}
