/*
 * Anything that carries a string uid to be looked up by.
 */
namespace Acme.Merchant
{
    public interface IUnique
    {
        string Uid { get; }
    }
}
