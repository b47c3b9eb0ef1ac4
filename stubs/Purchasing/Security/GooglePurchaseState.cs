// Stand-in for Unity IAP: a Google Play purchase's state.
namespace UnityEngine.Purchasing.Security
{
    public enum GooglePurchaseState
    {
        Purchased
    }
}
