// Stand-in for Unity IAP: store extensions (none here).
namespace UnityEngine.Purchasing
{
    public interface IExtensionProvider
    {
    }
}
