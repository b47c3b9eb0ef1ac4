/*
 * Declares an empty class in the Acme.Merchant namespace.
 */
using UnityEngine;

namespace Acme.Merchant
{
    public class StoreProvider
    {
        
    }
}
