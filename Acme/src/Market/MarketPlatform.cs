/*
 * Store platforms the market code can name; only Android is listed.
 */
namespace Acme.Market
{
    public enum MarketPlatform
    {
        Android
    }
}
