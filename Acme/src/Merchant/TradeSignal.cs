/*
 * Declares an empty class in the Acme.Merchant namespace.
 */
namespace Acme.Merchant
{
    public class TradeSignal
    {

    }
}
