// Stand-in for Unity IAP: why initialization failed (the stand-in never fails).
namespace UnityEngine.Purchasing
{
    public enum InitializationFailureReason
    {
    }
}
