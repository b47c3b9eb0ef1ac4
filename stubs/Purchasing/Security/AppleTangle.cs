// Stand-in for Unity IAP: the project's generated Apple root certificate data; no key is written.
using System;

namespace UnityEngine.Purchasing.Security
{
    public static class AppleTangle
    {
        public static byte[] Data()
        {
            return Array.Empty<byte>();
        }
    }
}
