// Stand-in for Unity IAP: ProcessPurchase's answer.
namespace UnityEngine.Purchasing
{
    public enum PurchaseProcessingResult
    {
        Complete,
        Pending
    }
}
