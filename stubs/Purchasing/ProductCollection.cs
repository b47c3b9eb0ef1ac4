// Stand-in for Unity IAP: the store's products.
using System.Linq;

namespace UnityEngine.Purchasing
{
    public class ProductCollection
    {
        internal ProductCollection(Product[] products)
        {
            all = products;
        }

        public Product[] all { get; private set; }

        public Product WithID(string id)
        {
            return all.FirstOrDefault(x => x.definition.id == id);
        }

        public Product WithStoreSpecificID(string id)
        {
            return all.FirstOrDefault(x => x.definition.storeSpecificId == id);
        }
    }
}
