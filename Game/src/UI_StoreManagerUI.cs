/*
 * Builds the store screen and handles purchases. Start creates one row for each coin offer and
 * each booster offer, and every row is wired to the same click handler. Coin-priced items are paid
 * from the player's gold and add to a booster's count. Money-priced items either play a rewarded
 * video, when they have no Uid, or go through the market controller; both paths grant gold in
 * their callbacks. Localization, the market controller and the goods list arrive through Zenject
 * injection.
 */
using Acme.Localization.Interfaces;
using Acme.Market;
using Advertising.Enums;
using System.Collections.Generic;
using UnityEngine;
using Zenject;

public class UI_StoreManagerUI : Cyvotor_ComponentSingletonObject<UI_StoreManagerUI>
{
	public UI_Store_ItemUI itemUI;
	public Transform coinUIRoot;
	public Transform boosterUIRoot;
	public StoreItemManager itemManager;

	private StoreItemData iapStoreData;


	private UI_Store_ItemUI[] coinItems;
	private UI_Store_ItemUI[] boosterItems;

	private int _priceForVideo;

	private ILocalization _localization;
	private MarketController _marketController;
	private GoodsList _goodsList;
		
	/// <summary>
	/// Zenject calls this to supply the services. The click handler and callbacks read them, so
	/// they must be set before any row is clicked.
	/// </summary>
	[Inject]
	void Initialize (ILocalization localization, MarketController marketController, GoodsList goodsList)
	{
		_localization = localization;
		_marketController = marketController;
		_goodsList = goodsList;
	}

	// Use this for initialization
	void Start ()
	{
		// Both arrays are sized from the manager's item counts, and rows are parented under their
		// root in item order.
		coinItems = new UI_Store_ItemUI[itemManager.coinDatas.itemCount];

		for (int i = 0; i < itemManager.coinDatas.itemCount; i++) {
			StoreItemData item = itemManager.coinDatas.GetItemData (i);
			GameObject go = GameObject.Instantiate (itemUI.gameObject, coinUIRoot);
			UI_Store_ItemUI uiItem = go.GetComponent<UI_Store_ItemUI> ();
			uiItem.SetData (item);
			uiItem.SetNewListener (ItemUI_OnClick);
			coinItems [i] = uiItem;
		}

		boosterItems = new UI_Store_ItemUI[itemManager.gameBoosterDatas.itemCount];
		for (int i = 0; i < itemManager.gameBoosterDatas.itemCount; i++) {
			StoreItemData item = itemManager.gameBoosterDatas.GetItemData (i);
			GameObject go = GameObject.Instantiate (itemUI.gameObject, boosterUIRoot);
			UI_Store_ItemUI uiItem = go.GetComponent<UI_Store_ItemUI> ();
			uiItem.SetData (item);
			uiItem.SetNewListener (ItemUI_OnClick);
			boosterItems [i] = uiItem;
		}
	}

    private void ItemUI_OnClick(GameObject go)
    {
        // The clicked object may be the row itself or one of its children, and
        // GetComponentInParent finds the row in either case.
        UI_Store_ItemUI itemUI = go.GetComponentInParent<UI_Store_ItemUI>();
        StoreItemData data = itemUI.getData;
        switch (data.buyType)
        {
            case StoreItemData.StoreItemBuyType.Coin:

                // Gold is taken only when enough is held. With 250 gold and a price of 200, 50 is
                // left and data.count is added to the booster. With 150 gold nothing changes and a
                // tip is shown.
                if (PlayerDataManager.inter.gold >= data.price)
                {
                    PlayerDataManager.inter.gold -= data.price;
                    data.booster.ChangeCount(data.count);
                    UI_TipsUI.instance.Show(_localization.Get("GameTips.PurchaseSuccess"));
                }
                else
                {
                    // Show tips  coin not enough
                    UI_TipsUI.instance.Show(_localization.Get("GameTips.YourCoin"));

                }

                break;
            case StoreItemData.StoreItemBuyType.Money:
                // Kept so that OnPurchased knows which item's count to grant when the market calls
                // back.
                iapStoreData = data;
                // An empty Uid marks a video offer, and its count becomes the gold reward. The
                // video plays only if one is ready; otherwise the click does nothing.
                if (data.Uid == string.Empty)
                   {
                    _priceForVideo = data.count;
                    if (Ads.Instance.Advertise.Controller.Video().IsReady())
                        Ads.Instance.Advertise.Controller.Video().Show(OnShowResult);
                }
                else
                {
                    
                    // Looks up the goods by Uid and starts the purchase, with OnPurchased as the
                    // completion callback.
                    var goods = _goodsList.Get(data.Uid);                    
                    _marketController.Buy(goods, OnPurchased);
                }

                break;

        }
    }

    /// <summary>
    /// Only a finished video grants the gold saved in _priceForVideo and sends an impression event
    /// tagged with the shop placement. Other results are ignored.
    /// </summary>
    private void OnShowResult(Result result)
    {
        switch (result)
        {
            case Result.Finished:
                {
                    PlayerDataManager.inter.gold += _priceForVideo;
                    Dictionary<string, object> data = new Dictionary<string, object>();
                    data.Add("ad_place", "shop_coinvideo");
                    Ads.Instance.SendEvent("ad.impression.vast", data);
                    break;
                }
        }
    }

    private void OnPurchase (bool isSuccess)
	{
		if (isSuccess) {
			PlayerDataManager.inter.gold += iapStoreData.count;
			UI_TipsUI.instance.Show (_localization.Get("GameTips.SuccessfulPurchase"));
		} else {
			UI_TipsUI.instance.Show (_localization.Get("GameTips.FailedPurchase"));
		}
	}


	/// <summary>
	/// Grants the count of the item held in iapStoreData and shows a success tip.
	/// </summary>
	private void OnPurchased(Goods goods)
	{        
		PlayerDataManager.inter.gold += iapStoreData.count;
		UI_TipsUI.instance.Show(_localization.Get("GameTips.SuccessfulPurchase"));
	}

	private int GetItemUIID (UI_Store_ItemUI curItemUI)
	{
		for (int i = 0; i < coinItems.Length; i++) {
			if (curItemUI == coinItems [i])
				return i;
		}
		for (int i = 0; i < boosterItems.Length; i++) {
			if (curItemUI == boosterItems [i])
				return i;
		}
		return 0;
	}
}
