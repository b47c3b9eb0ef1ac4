using Acme.Market;
using Acme.Merchant;
using UnityEngine.Purchasing;
using Xunit;
using static AcmeTests.AcmeAssets;

namespace AcmeTests
{
    public class MarketTests
    {
        public MarketTests()
        {
            Fresh();
        }

        [Fact]
        public void BuyRewardsOnlyCompletedPurchases()
        {
            var container = Install();
            var market = container.Resolve<MarketController>();
            var inventory = container.Resolve<MerchantInventory>();
            var goods = container.Resolve<GoodsList>().Get("coins100");
            var declined = 0;
            var paid = 0;

            // CompletePurchases is still false, so neither the reward nor the callback happens.
            market.Buy(goods, g => declined++);
            Assert.Equal(0, inventory.Count(inventory.Find("coins")));
            Assert.Equal(0, declined);

            UnityPurchasing.CompletePurchases = true;
            market.Buy(goods, g => paid++);
            market.Buy(goods);
            // Two completed buys of 100 coins give 200; only the first passed a callback.
            Assert.Equal(200, inventory.Count(inventory.Find("coins")));
            Assert.Equal(1, paid);
        }

        [Fact]
        public void PriceFallsBackUntilStoreInitializes()
        {
            var container = Install();
            var uid = container.Resolve<MarketUids>().Get("coins100");
            var provider = container.Resolve<UnityIapProvider>();
            // Before initialization the provider formats the fallback price 2 from the MarketUid.
            Assert.Equal("$2", provider.Price(uid));
            Assert.Equal(2m, provider.PriceDecimal(uid));

            // Resolving the controller initializes the store; the stand-in store knows no prices.
            var market = container.Resolve<MarketController>();
            Assert.Equal("", market.Price("coins100"));
            Assert.Equal(0m, market.PriceDecimal("coins100"));
        }
    }
}
