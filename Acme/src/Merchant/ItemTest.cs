/*
 * Keyboard test component: pressing A gives _amount of the serialized product to the injected
 * inventory, and pressing S tries to take the same amount. Take leaves the count unchanged when it
 * is too low.
 */
using UnityEngine;
using Zenject;

namespace Acme.Merchant
{

    public class ItemTest : MonoBehaviour
    {
        [Inject]
        private MerchantInventory _inventory;

        [SerializeField]
        private Product _product;

        [SerializeField]
        private int _amount = 1;

        public void Update()
        {
            if (Input.GetKeyDown(KeyCode.A))
            {
                SetProduct(_product.Uid);
            }

            if (Input.GetKeyDown(KeyCode.S))
            {
                _inventory.Take( _product, _amount );
            }
        }

        /// <summary>
        /// Looks the product up again by uid, so it works only for uids the inventory's product
        /// source knows.
        /// </summary>
        public void SetProduct( string uid)
        {
            _inventory.Give(_inventory.Find(uid), _amount);
        }
    }

}
