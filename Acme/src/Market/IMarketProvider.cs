/*
 * In-app store contract: callbacks get the uid of bought goods or subscriptions, and prices come
 * as display text, a decimal and a currency code.
 */
using System;

namespace Acme.Market
{
    public interface IMarketProvider
    {
        void Initialize();
        void Listen(Action<MarketUid> onGoods, Action<MarketUid> onSubscribtion);
        void Unlisten();
        void Buy(MarketUid uid, Action onReturn = null);
        void Subscribe(MarketUid uid);
        void Restore();
        string Price(MarketUid uid);
        decimal PriceDecimal(MarketUid uid);
        string CurencyCode(MarketUid uid);
        string LocalizedCurrency(MarketUid uid);
    }
}
