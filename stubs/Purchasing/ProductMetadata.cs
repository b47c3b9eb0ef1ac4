// Stand-in for Unity IAP: a product's local price; the stand-in store knows no prices.
namespace UnityEngine.Purchasing
{
    public class ProductMetadata
    {
        public string localizedPriceString { get; } = "";
        public decimal localizedPrice { get; }
        public string isoCurrencyCode { get; } = "";
    }
}
