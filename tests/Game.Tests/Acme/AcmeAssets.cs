using System.Collections.Generic;
using System.IO;
using System.Linq;
using Acme.Localization;
using Acme.Localization.Enums;
using Acme.Market;
using Acme.Merchant;
using Installers;
using UnityEngine;
using Zenject;

namespace AcmeTests
{
    // Builds the assets a scene would hold and installs them as the host does.
    internal static class AcmeAssets
    {
        public static void Fresh()
        {
            Host.Reset();
            UnityEngine.Purchasing.UnityPurchasing.CompletePurchases = false;
            Application.persistentDataPath = Directory.CreateTempSubdirectory("acme").FullName;
        }

        public static T Asset<T>(string field, object value) where T : ScriptableObject
        {
            // Returns whatever Widgets.Set hands back, which callers use as the new asset of type
            // T.
            return Widgets.Set(ScriptableObject.CreateInstance<T>(), field, value);
        }

        public static PlainLocalizationData Texts(params Language[] languages)
        {
            var key = new Key {Name = "Menu.Play", Id = "play"};
            key.Set(Language.English, "Play");
            key.Set(Language.Russian, "Играть");
            var data = Asset<PlainLocalizationData>("_languages", languages);
            // Every language other than English gets the code "ru", so the codes only line up for
            // English and Russian.
            Widgets.Set(data, "_codes", languages.Select(l => l == Language.English ? "en" : "ru").ToArray());
            return Widgets.Set(data, "_keys", new List<Key> {key});
        }

        public static LanguageGroups Groups(params Language[] pairs)
        {
            // Values are read in pairs of wish and substitute: Groups(English, Russian) gives one
            // group turning English into Russian. An odd last value is dropped by the integer
            // division, and no arguments give an empty list.
            var groups = new LanguageGroup[pairs.Length / 2];
            for (var i = 0; i < groups.Length; i++)
                groups[i] = new LanguageGroup {Desire = new[] {pairs[2 * i]}, Substitution = pairs[2 * i + 1]};
            return Asset<LanguageGroups>("_groups", groups);
        }

        public static DiContainer Install(PlainLocalizationData texts = null, LanguageGroups groups = null)
        {
            var container = new DiContainer();
            var localization = new GameObject("Localization").AddComponent<LocalizationInstaller>();
            // Without arguments the installer gets English and Russian texts and no language
            // groups.
            Widgets.Set(localization, "_data", texts ?? Texts(Language.English, Language.Russian));
            Widgets.Set(localization, "_groups", groups ?? Groups());
            // Injecting first fills the installer's Container property, which InstallBindings
            // needs to add its bindings.
            container.Inject(localization);
            localization.InstallBindings();

            // The goods coins100 is priced 2 and rewards 100 coins, its store id carries the same
            // fallback price 2, and the purchase gems3 gives 1 gem for 3 coins.
            Product coins = new Product("coins"), gems = new Product("gems");
            var goods = Widgets.Set(new Goods(), "_uid", "coins100");
            Widgets.Set(goods, "_price", 2f);
            Widgets.Set(goods, "_reward", new[] {new Valuable {Product = coins, Amount = 100}});
            var uid = new MarketUid("coins100", new[] {new PlatformUid("com.acme.coins100", MarketPlatform.Android)}, 2f);
            var gemPack = new Purchase("gems3", new[] {new Valuable {Product = gems, Amount = 1}},
                new Price {Currency = new[] {new Valuable {Product = coins, Amount = 3}}});

            var market = Asset<MarketSettings>("_uids", Asset<MarketUids>("_list", new[] {uid}));
            Widgets.Set(market, "_goods", Asset<GoodsList>("_list", new[] {goods}));
            Widgets.Set(market, "_products", Asset<Products>("_list", new List<Product> {coins, gems}));
            Widgets.Set(market, "_subscribtions", Asset<Subscribtions>("_list", new MarketUid[0]));
            Widgets.Set(market, "_purchases", Asset<Purchases>("_list", new[] {gemPack}));
            container.Inject(market);
            market.InstallBindings();
            return container;
        }
    }
}
