// Stand-in for Unity IAP: a store product and its receipt.
namespace UnityEngine.Purchasing
{
    public class Product
    {
        internal Product(ProductDefinition definition)
        {
            this.definition = definition;
            metadata = new ProductMetadata();
        }

        public ProductDefinition definition { get; private set; }
        public ProductMetadata metadata { get; private set; }
        public string receipt { get; internal set; }

        public bool hasReceipt
        {
            get { return receipt != null; }
        }

        public bool availableToPurchase
        {
            // Always true, unlike Unity IAP, where the store decides.
            get { return true; }
        }
    }
}
