// Stand-in for Unity IAP: the project's generated Google Play key data; no key is written.
using System;

namespace UnityEngine.Purchasing.Security
{
    public static class GooglePlayTangle
    {
        public static byte[] Data()
        {
            return Array.Empty<byte>();
        }
    }
}
