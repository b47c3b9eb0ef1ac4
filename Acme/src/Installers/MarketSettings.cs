/*
 * Zenject installer asset that fills the container for the market and merchant code. The five
 * serialized databases are bound as instances of their own types, and seven services are bound as
 * single shared instances under their own type and each interface they implement. The container
 * fills constructor parameters from these bindings, so MerchantController's IGet<Purchase>
 * resolves to DynamicPurchases and MerchantInventory's IGet<Product> resolves to DynamicProducts.
 */
using Acme.Cloud.DataService;
using Acme.Market;
using Acme.Merchant;
using Zenject;
using UnityEngine;

namespace Installers
{
    [CreateAssetMenu(fileName = "MarketSettings", menuName = "Installers/MarketSettings")]
    public class MarketSettings : ScriptableObjectInstaller
    {
        [SerializeField]
        private MarketUids _uids;

        [SerializeField]
        private GoodsList _goods;

        [SerializeField]
        private Products _products;

        [SerializeField]
        private Subscribtions _subscribtions;

        [SerializeField]
        private Purchases _purchases;

        public override void InstallBindings()
        {
            // BindInstance registers only the concrete type, so the Products asset bound below is
            // not offered for IGet<Product> requests.
            Container.BindInstance(_uids);
            Container.BindInstance(_goods);
            Container.BindInstance(_products);
            Container.BindInstance(_subscribtions);
            Container.BindInstance(_purchases);
            Container.BindInterfacesAndSelfTo<PlayerPrefsDataService>().AsSingle();
            Container.BindInterfacesAndSelfTo<DynamicProducts>().AsSingle();
            Container.BindInterfacesAndSelfTo<DynamicPurchases>().AsSingle();
            Container.BindInterfacesAndSelfTo<MerchantInventory>().AsSingle();
            Container.BindInterfacesAndSelfTo<MerchantController>().AsSingle();
            Container.BindInterfacesAndSelfTo<UnityIapProvider>().AsSingle();
            Container.BindInterfacesAndSelfTo<MarketController>().AsSingle();
        }
    }
}
