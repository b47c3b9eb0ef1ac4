/*
 * Finds an item of type T by its string uid.
 */
namespace Acme.Merchant
{
    public interface IGet<T>
    {
        T Get(string uid);
    }
}
