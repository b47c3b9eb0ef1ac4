/*
 * Checks MerchantInventory counts, saving and change triggers, MerchantController buying against
 * the coin balance, and DynamicProducts. The products and the gems3 purchase costing 3 coins come
 * from AcmeAssets.Install. Each test starts from Fresh, so nothing saved by another test is seen.
 */
using System;
using System.Collections.Generic;
using Acme.Merchant;
using Xunit;
using static AcmeTests.AcmeAssets;

namespace AcmeTests
{
    public class MerchantTests
    {
        public MerchantTests()
        {
            Fresh();
        }

        [Fact]
        public void InventoryKeepsCountsInSaves()
        {
            var inventory = Install().Resolve<MerchantInventory>();
            var coins = inventory.Find("coins");
            inventory.Give(coins, 5);
            Assert.True(inventory.Take(coins, 2));
            // Giving 5 and taking 2 leaves 3, which a second install reads back from the same save
            // folder.
            Assert.Equal(3, Install().Resolve<MerchantInventory>().Count(coins));
        }

        [Fact]
        public void InventoryRefusesShortOrNonPositiveAndAnnounces()
        {
            var inventory = Install().Resolve<MerchantInventory>();
            var coins = inventory.Find("coins");
            var seen = new List<int>();
            Action<Product, int> trigger = (product, amount) => seen.Add(amount);
            inventory.AddTrigger(coins, trigger);

            // Give 0 is ignored and Give 4 makes 4. Take 5 is short and Take 0 is non-positive, so
            // both are refused. Take 1 makes 3, then Set 9 and Give 2 make 9 and 11. After
            // RemoveTrigger, Give 1 makes 12 unannounced. The trigger gets the new total each
            // time.
            inventory.Give(coins, 0);
            inventory.Give(coins, 4);
            Assert.False(inventory.Take(coins, 5));
            Assert.False(inventory.Take(coins, 0));
            Assert.True(inventory.Take(coins, 1));
            inventory.Set(coins, 9);
            inventory.Give(coins, 2);
            inventory.RemoveTrigger(coins, trigger);
            inventory.Give(coins, 1);

            Assert.Equal(new[] {4, 3, 9, 11}, seen);
            Assert.Equal(12, inventory.Count(coins));
            Assert.True(inventory.Has(coins));
            var gems = inventory.Find("gems");
            Assert.False(inventory.Has(gems));
            // A price is taken whole or not at all.
            Assert.False(inventory.Take(new[] {new Valuable {Product = gems, Amount = 1}, new Valuable {Product = coins, Amount = 1}}));
            Assert.Equal(12, inventory.Count(coins));
        }

        [Fact]
        public void ControllerBuysOnlyWhenAffordable()
        {
            var container = Install();
            var inventory = container.Resolve<MerchantInventory>();
            var merchant = container.Resolve<MerchantController>();
            Purchase bought = null;
            inventory.Give(inventory.Find("coins"), 2);
            // 2 coins are short of the 3 the gems3 purchase costs, so nothing is paid and the
            // callback is not called.
            Assert.False(merchant.Buy("gems3", p => bought = p));
            Assert.Null(bought);
            Assert.Equal(2, merchant.Count("coins"));

            inventory.Give(inventory.Find("coins"), 2);
            // With 4 coins the purchase goes through: 3 coins are taken, 1 gem is given, and the
            // purchase becomes LastPurchase.
            Assert.True(merchant.Buy("gems3", p => bought = p));
            Assert.Same(merchant.Find("gems3"), bought);
            Assert.Same(bought, merchant.LastPurchase);
            Assert.Equal(1, merchant.Count("coins"));
            Assert.Equal(1, merchant.Count("gems"));
        }

        [Fact]
        public void DynamicProductsAddGetRemove()
        {
            var products = Install().Resolve<DynamicProducts>();
            Assert.Equal("coins", products.Get("coins").Uid);
            Assert.Null(products.Get("bonus"));
            var bonus = products.Add("bonus");
            Assert.Same(bonus, products.Get("bonus"));
            Assert.True(products.Contains("bonus"));
            // Remove returns 1 for the one bonus product removed.
            Assert.Equal(1, products.Remove("bonus"));
            Assert.Null(products.Get("bonus"));
            // The test expects Contains to be false for the installed coins product even though
            // Get finds it.
            Assert.False(products.Contains("coins"));
        }
    }
}
