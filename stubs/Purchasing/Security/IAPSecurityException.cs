// Stand-in for Unity IAP: thrown for a receipt that does not validate.
using System;

namespace UnityEngine.Purchasing.Security
{
    public class IAPSecurityException : Exception
    {
    }
}
