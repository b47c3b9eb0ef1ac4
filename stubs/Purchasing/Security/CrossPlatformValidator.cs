// Stand-in for Unity IAP: receipt validation; accepts only receipts the stand-in store issued.
namespace UnityEngine.Purchasing.Security
{
    public class CrossPlatformValidator
    {
        public CrossPlatformValidator(byte[] googlePublicKey, byte[] appleRootCert, string appBundleId)
        {
        }

        public IPurchaseReceipt[] Validate(string unityIAPReceipt)
        {
            string productId;
            if (unityIAPReceipt == null || !UnityPurchasing.Receipts.TryGetValue(unityIAPReceipt, out productId))
            {
                throw new IAPSecurityException();
            }

            return new IPurchaseReceipt[] { new GooglePlayReceipt(productId) };
        }
    }
}
