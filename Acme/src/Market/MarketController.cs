/*
 * Connects store purchases to the game inventory. It initializes the market provider and listens
 * to it. When the provider reports a bought or subscribed item, it looks up the goods, gives the
 * reward, runs and clears the queued callbacks, and fires the triggers for that goods. Buy and
 * price calls turn goods ids into store ids through MarketUids before calling the provider, and
 * Dispose stops listening.
 */
using System;
using System.Collections.Generic;
using Acme.Merchant;

namespace Acme.Market
{
    public class MarketController : IDisposable
    {
        /// <summary>
        /// Long-lived per-goods callbacks; unlike the queued lists, these are never cleared.
        /// </summary>
        private readonly List<Trigger> _triggers = new List<Trigger>();
        /// <summary>
        /// One-shot callbacks that run on the next reported purchase, whatever goods it is, and are
        /// then cleared.
        /// </summary>
        private readonly List<Action<Goods>> _onGoodsBought = new List<Action<Goods>>();
        private readonly List<Action<Goods>> _onSubscribeBought = new List<Action<Goods>>();
        public string Currency { get; private set; }
	    private readonly MarketUids _uids;
	    private readonly GoodsList _goods;
	    private readonly MerchantInventory _inventory;
	    private readonly IMarketProvider _provider;

	    public MarketController(MarketUids uids, GoodsList goods, MerchantInventory inventory, IMarketProvider provider)
	    {
		    _uids = uids;
		    _goods = goods;
		    _inventory = inventory;
		    _provider = provider;

		    _provider.Initialize();
		    _provider.Listen(OnGoods, OnSubscribtion);
	    }

        public void CheckPurchases()
        {
        
        }

        private void OnSubscribtion(MarketUid uid)
        {
	        // The reward is given before any queued callback or trigger runs.
	        var goods = _goods.Get(uid.Uid);
            _inventory.Give(goods.Reward);
            foreach (var on in _onSubscribeBought) 
                on(goods);
            // Every queued subscription callback runs for this event, not only one tied to these
            // goods.
            _onSubscribeBought.Clear();
            Announce(goods);
        }

        private void OnGoods(MarketUid uid)
        {
	        var goods = _goods.Get(uid.Uid);
	        _inventory.Give(goods.Reward);
            foreach (var on in _onGoodsBought)
                on(goods);
            // All queued callbacks run for this purchase, not only the one added by the matching
            // Buy call, and the list is then emptied.
            _onGoodsBought.Clear();
            Announce(goods);
        }

        /// <summary>
        /// The callback is queued before the provider call, so a purchase that completes
        /// immediately still reaches it. Completion is reported through OnGoods; the provider's
        /// return callback drops it, so a declined purchase leaves nothing queued.
        /// </summary>
        public void Buy(MarketUid goods, Action<Goods> onComplete)
        {
            ListenOnBought(onComplete);
            _provider.Buy(goods, () => _onGoodsBought.Remove(onComplete));
        }
        
        /// <summary>
        /// Same queuing as the overload above, with the store id looked up from the goods id.
        /// </summary>
        public void Buy(Goods goods, Action<Goods> onComplete)
        {
	        ListenOnBought(onComplete);
            _provider.Buy(_uids.Get(goods.Uid), () => _onGoodsBought.Remove(onComplete));
        }

        public void Buy(MarketUid goods)
        {
            // These overloads pass no return callback and queue nothing; only triggers and
            // callbacks queued elsewhere see the purchase.
            _provider.Buy(goods, null);
        }
        
        public void Buy(string goods)
        {
            _provider.Buy(_uids.Get(goods), null);
        }

        public void Buy(Goods goods)
        {
	        _provider.Buy(_uids.Get(goods.Uid), null);
        }

        public void Subscribe(Goods goods)
        {
	        _provider.Subscribe(_uids.Get(goods.Uid));
        }

        public void Restore()
        {
            _provider.Restore();
        }

        public void Dispose()
        {
            _provider.Unlisten();
        }

        public string Price(string goods)
        {
            return _provider.Price(_uids.Get(goods));
        }

        public decimal PriceDecimal(string goods)
        {
            return _provider.PriceDecimal(_uids.Get(goods));
        }
        
        public decimal PriceDecimal(Goods goods)
        {
            return _provider.PriceDecimal(_uids.Get(goods.Uid));
        }
        
        public string Price(Goods goods)
        {
            return _provider.Price(_uids.Get(goods.Uid));
        }
        
        public string CurencyCode(Goods goods)
        {
            return _provider.CurencyCode(_uids.Get(goods.Uid));
        }

        public string LocalizedCurrency(Goods goods)
        {
            return _provider.LocalizedCurrency(_uids.Get(goods.Uid));
        }

        /// <summary>
        /// Matches by goods id, so every trigger registered for that id runs, in registration
        /// order.
        /// </summary>
        public void Announce(Goods goods)
        {
            foreach (var trigger in _triggers)
            {
                if(trigger.Target.Uid == goods.Uid)
                    trigger.Callback(goods);
            }
        }
        
        public void ListenOnBought(Action<Goods> callback)
        {
            // Queued callbacks are one-shot: OnGoods clears them after the next purchase.
            _onGoodsBought.Add(callback);
        }
        
        public void ListenOnSubscribe(Action<Goods> callback)
        {
            _onSubscribeBought.Add(callback);
        }


        public void AddTrigger(Goods goods, Action<Goods> callback)
        {
            // Triggers last for the controller's lifetime and fire on every purchase or
            // subscription of that goods.
            _triggers.Add(new Trigger
            {
                Target = goods,
                Callback = callback
            });
        }

        public class Trigger
        {
            public Goods Target;
            public Action<Goods> Callback;
        }
    }
}
