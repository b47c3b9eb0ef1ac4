/*
 * Runs a three-page arsenal screen where items are previewed, bought with gold and equipped. Pages
 * 0, 1 and 2 are backed by gunDatas, redDotDatas and bulletDatas. Show opens page 0 through
 * ShowItemList, which hides the pooled row widgets, refreshes each ItemData from its prefab's
 * ShootingGun, ShootingRedDot or ShootingBullet component, binds one row per item and then
 * previews item 0. ShowCurrentItem spawns the preview model and fills the property panel, and
 * ShowCurrentButton picks the buy or choose button from the unlock state. pageID, itemID,
 * curShowItem and curShowItemUI carry the selection between these calls and the button handlers,
 * while equipped items live in static GameController fields and their page indices in PlayerPrefs,
 * read back in Awake.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Zenject;
using Acme.Localization.Interfaces;
public class UI_ArsenalManagerUI : Cyvotor_ComponentSingletonObject<UI_ArsenalManagerUI>
{
    /// <summary>
    /// Renders the preview models; Awake fits its viewport rect to the screen.
    /// </summary>
    public Camera arsenalCamera;
    /// <summary>
    /// Template row widget; GetItemUI clones it under itemUIRoot, and the template itself is not
    /// bound to any item.
    /// </summary>
    public UI_Arsenal_ItemUI itemUI;
    public Transform itemUIRoot;
    public Transform arsenalRoot;
    /// <summary>
    /// Parents for the preview model of pages 0, 1 and 2 respectively.
    /// </summary>
    public Transform gunRoot;
    public Transform redDotRoot;
    public Transform bulletRoot;
    [Header("Image")]
    public Image propertyValueIcon;
    [Header("Text")]
    public Text pageNameText;
    public Text introductionText;
    public Text propertyValueName;
    public Text propertyValueText;
    [Header("Buttons")]
    public GUI_Button gunsPageButton;
    public GUI_Button redDotsPageButton;
    public GUI_Button bulletsPageButton;
    public GUI_Button buyButton;
    public GUI_Button chooseButton;

    /// <summary>
    /// Items per page, filled in the inspector; list position is the item index used by rows,
    /// itemID and the saved PlayerPrefs choice.
    /// </summary>
    public List<ItemData> gunDatas = new List<ItemData>();
    public List<ItemData> redDotDatas = new List<ItemData>();
    public List<ItemData> bulletDatas = new List<ItemData>();

    /// <summary>
    /// Tint for the current page's tab; the other two tabs get buttonHideColor.
    /// </summary>
    public Color buttonShowColor = Color.white;
    public Color buttonHideColor = Color.black;

    /// <summary>
    /// Pool of row widgets; position i shows item i of the current page, and rows past the page's
    /// item count stay inactive.
    /// </summary>
    private List<UI_Arsenal_ItemUI> itemUIList = new List<UI_Arsenal_ItemUI>();

    /// <summary>
    /// Starts at 0, so the guns tab handler ignores clicks until another page has been shown; Show
    /// calls ShowItemList directly and is not affected.
    /// </summary>
    private int pageID;//当前页面ID

    /// <summary>
    /// Index of the previewed item within the current page's list; SaveChooseItem stores it as the
    /// chosen index.
    /// </summary>
    private int itemID;

    private ItemData curShowItem;
    private UI_Arsenal_ItemUI curShowItemUI;

    /// <summary>
    /// The single spawned preview model, destroyed before the next one is made.
    /// </summary>
    private GameObject curShowModel;
    
    /// <summary>
    /// Both are set by the Zenject injection method below.
    /// </summary>
    private ILocalization _localization;
    private DiContainer _diContainer;
    #region Unit 初始化
    public override void Awake()
    {
        base.Awake();

        // Listeners are attached once here; switching pages only rebinds data, never the buttons.
        gunsPageButton.SetNewListener(gunsPageButton_OnClick);
        redDotsPageButton.SetNewListener(redDotsPageButton_OnClick);
        bulletsPageButton.SetNewListener(bulletsPageButton_OnClick);
        buyButton.SetNewListener(buyButton_OnClick);
        chooseButton.SetNewListener(chooseButton_OnClick);
        // Restores the equipped prefabs from PlayerPrefs, so GameController holds the saved choice
        // without Show being called.
        LoadChooseItem();

        // Width of a 16:9 area at the current height, so the margins scale with height. E.g. on
        // 2400x1080: trueWidth 1920, left 1920*0.183/2400 = 0.1464, right 1920*0.027/2400 =
        // 0.0216, viewport width 0.832.
        float trueWidth = Screen.height * 1920f / 1080f;

        float cameraLeft = trueWidth * 0.183f / Screen.width;
        float cameraRight = trueWidth * 0.027f / Screen.width;

        // The viewport rect trims the left and right margins and keeps the band from 0.21 to 0.77
        // of the screen height.
        arsenalCamera.rect = new Rect(cameraLeft, 0.21f, 1 - cameraLeft - cameraRight, 0.56f);
    }

    /// <summary>
    /// Zenject calls this with the localization service used for every label and the container used
    /// to inject cloned rows.
    /// </summary>
    [Inject]
    void Initialize(ILocalization localization, DiContainer diContainer)
    {
        _localization = localization;
        _diContainer = diContainer;
    }
    #endregion
    #region 页面操作

    /// <summary>
    /// 0 枪支 1 瞄具 2 子弹
    /// </summary>
    /// <param name="id"></param>
    public void ShowItemList(int id)
    {
        // Every pooled row is hidden first; SetItemUIList reactivates only as many as the new page
        // has items, so rows left over from a longer page stay hidden.
        HideAllItemUI();
        SetItemUIList(id);

        switch (id)
        {
            case 0:
                introductionText.text = _localization.Get("Arsenal.ChooseGun");
                pageNameText.text = _localization.Get("Arsenal.Guns");
                SetSelectPageButton(gunsPageButton);
                break;
            case 1:
                introductionText.text = _localization.Get("Arsenal.ChooseRedDot");
                pageNameText.text =  _localization.Get("Arsenal.RedDots");
                SetSelectPageButton(redDotsPageButton);
                break;
            case 2:
                introductionText.text = _localization.Get("Arsenal.ChooseBullet");
                pageNameText.text = _localization.Get("Arsenal.Bullets");
                SetSelectPageButton(bulletsPageButton);
                break;
        }

        // pageID must be set before ShowCurrentItem, which picks the list and preview root from
        // it; each page opens on its first item.
        pageID = id;
        ShowCurrentItem(0);
    }

    private void SetItemUIList(int id)
    {
        switch (id)
        {
            case 0:
                for (int i = 0; i < gunDatas.Count; i++)
                {
                    // Rows are requested in order 0, 1, 2…, which GetItemUI relies on to grow the
                    // pool one entry at a time.
                    UI_Arsenal_ItemUI itemUI = GetItemUI(i);
                    ItemData tempItemData = gunDatas[i];
                    // InitItemInfo runs on every page build, so the unlock state and the uiPrefab
                    // used by ShowCurrentItem are re-read from the prefab each time.
                    tempItemData.InitItemInfo();
                    itemUI.SetItemData(tempItemData, i);
                }
                break;
            case 1:
                for (int i = 0; i < redDotDatas.Count; i++)
                {
                    UI_Arsenal_ItemUI itemUI = GetItemUI(i);
                    ItemData tempItemData = redDotDatas[i];
                    tempItemData.InitItemInfo();
                    itemUI.SetItemData(tempItemData, i);
                }
                break;
            case 2:
                for (int i = 0; i < bulletDatas.Count; i++)
                {
                    UI_Arsenal_ItemUI itemUI = GetItemUI(i);
                    ItemData tempItemData = bulletDatas[i];
                    tempItemData.InitItemInfo();
                    itemUI.SetItemData(tempItemData, i);
                }
                break;
        }
    }

    /// <summary>
    /// Returns the active row for index, reusing a pooled one or cloning a new one. Because callers
    /// ask for ascending indices from 0, a new clone lands exactly at position index; e.g. a pool
    /// of 3 asked for index 3 grows to 4 with the new row at 3.
    /// </summary>
    private UI_Arsenal_ItemUI GetItemUI(int index)
    {
        UI_Arsenal_ItemUI itemUI = null;
        if (index < itemUIList.Count)
        {
            itemUI = itemUIList[index];
        }
        else
        {
            itemUI = GetItemUI();
        }
        itemUI.gameObject.SetActive(true);
        return itemUI;
    }

    private UI_Arsenal_ItemUI GetItemUI()
    {
        // Instantiate does not run Zenject injection, so the clone is injected explicitly before
        // use.
        GameObject itemUIObj = Instantiate(this.itemUI.gameObject, itemUIRoot);
        _diContainer.InjectGameObject(itemUIObj);

        UI_Arsenal_ItemUI itemUI = itemUIObj.GetComponent<UI_Arsenal_ItemUI>();
        // The click listener is set only at creation; reused rows keep it.
        itemUI.SetNewListener(ItemUI_OnClick);
        itemUIList.Add(itemUI);
        return itemUI;
    }

    private void HideAllItemUI()
    {
        foreach (UI_Arsenal_ItemUI item in itemUIList)
        {
            item.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 显示当前武器
    /// </summary>
    /// <param name="index"></param>
    private void ShowCurrentItem(int index)
    {
        // The previous preview is removed so only one model exists across the three roots.
        if (curShowModel != null)
            Destroy(curShowModel);

        switch (pageID)
        {
            case 0:
                if (index < gunDatas.Count)
                {
                    ItemData gunData = gunDatas[index];
                    curShowItem = gunData;

                    itemID = index;

                    // uiPrefab is only filled by InitItemInfo, so SetItemUIList must have run for
                    // this page first.
                    curShowModel = Instantiate(gunData.uiPrefab, gunRoot);
                }
                break;
            case 1:
                if (index < redDotDatas.Count)
                {
                    ItemData redDotData = redDotDatas[index];
                    curShowItem = redDotData;

                    itemID = index;

                    curShowModel = Instantiate(redDotData.uiPrefab, redDotRoot);
                }
                break;
            case 2:
                if (index < bulletDatas.Count)
                {
                    ItemData bulletData = bulletDatas[index];
                    curShowItem = bulletData;

                    itemID = index;

                    curShowModel = Instantiate(bulletData.uiPrefab, bulletRoot);
                }
                break;
        }

        // Pool position and item index coincide, so the row for the previewed item is
        // itemUIList[itemID].
        curShowItemUI = itemUIList[itemID];

        ShootingPropertyValue propertyValue = curShowItem.itemInfo.propertyValue;
        propertyValueIcon.sprite = propertyValue.icon;
        propertyValueName.text = propertyValue.name.ToString();
        // For a value of 5 the text reads "+5" followed by the localized suffix.
        propertyValueText.text = "+" + propertyValue.value + _localization.Get("Arsenal.PropertyValueText");

        if (curShowModel != null)
        {
            // Resetting to the root's origin and orientation lets the root alone decide where the
            // model appears.
            curShowModel.transform.localPosition = Vector3.zero;

            curShowModel.transform.localEulerAngles = Vector3.zero;
        }
        ShowCurrentButton();
    }
    /// <summary>
    /// 显示当前功能按钮
    /// </summary>
    private void ShowCurrentButton()
    {
        // Exactly one of buy and choose is visible. Unlocked items get choose, labelled as
        // equipped when the item matches any GameController slot; locked items get buy, showing
        // the price.
        if (curShowItem.itemInfo.isUnlock == true)
        {
            buyButton.gameObject.SetActive(false);
            chooseButton.gameObject.SetActive(true);
            if (IsEauipped(curShowItem))
            {
                chooseButton.SetText(_localization.Get("Arsenal.Eauipped"));
            }
            else
            {
                chooseButton.SetText(_localization.Get("Arsenal.Choose"));
            }
        }
        else
        {
            buyButton.gameObject.SetActive(true);
            chooseButton.gameObject.SetActive(false);
            buyButton.SetText(curShowItem.itemInfo.price.ToString());
        }
    }
    #endregion

    #region 按钮事件
    /// <summary>
    /// UI按下事件
    /// </summary>
    /// <param name="go"></param>
    private void ItemUI_OnClick(GameObject go)
    {
        // ShowCurrentItem treats the row's ID as an index into the current page's list.
        UI_Arsenal_ItemUI itemUI = go.GetComponent<UI_Arsenal_ItemUI>();

        curShowItemUI = itemUI;

        ShowCurrentItem(itemUI.ID);
    }
    /// <summary>
    /// 枪支按钮按下事件
    /// </summary>
    /// <param name="go"></param>
    private void gunsPageButton_OnClick(GameObject go)
    {
        // Clicking the page already shown is ignored, which avoids a rebuild and a fresh preview
        // model.
        if (pageID == 0)
            return;

        ShowItemList(0);
    }
    /// <summary>
    /// 瞄具按下事件
    /// </summary>
    /// <param name="go"></param>
    private void redDotsPageButton_OnClick(GameObject go)
    {
        if (pageID == 1)
            return;
        ShowItemList(1);
    }

    /// <summary>
    /// 子弹按钮按下事件 
    /// </summary>
    /// <param name="go"></param>
    private void bulletsPageButton_OnClick(GameObject go)
    {
        if (pageID == 2)
            return;

        ShowItemList(2);
    }

    /// <summary>
    /// 购买按钮
    /// </summary>
    /// <param name="go"></param>
    private void buyButton_OnClick(GameObject go)
    {
        if (curShowItem != null)
        {
            // Items already owned cannot be bought again.
            if (curShowItem.itemInfo.isUnlock)
                return;

            // Gold is taken before unlocking; e.g. 500 gold and price 300 leaves 200.
            if (PlayerDataManager.inter.gold >= curShowItem.itemInfo.price)
            {
                PlayerDataManager.inter.gold -= curShowItem.itemInfo.price;

                if (curShowItem.itemPrefab != null)
                {
                    // Unlock writes to the prefab's component, then the button and the row are
                    // refreshed with the new state.
                    curShowItem.Unlock();
                    ShowCurrentButton();
                    curShowItemUI.SetItemData(curShowItem);

                    // Reports the purchase under the "weapon" key, using the item's AnaliticName.
                    string weaponName = curShowItem.AnaliticName;
                    Dictionary<string, object> parameters = new Dictionary<string, object>();
                    parameters.Add("weapon", weaponName);
                    Ads.Instance.SendEvent("Weapons", parameters);
                }
            }
            else
            {
                // With too little gold, only a tip is shown and nothing changes.
                UI_TipsUI.instance.Show(_localization.Get("GameTips.YourCoin"));
            }
        }
    }

    /// <summary>
    /// 选择按钮
    /// </summary>
    /// <param name="go"></param>
    private void chooseButton_OnClick(GameObject go)
    {
        if (curShowItem != null)
        {
            // itemType is set by InitItemInfo, so 0, 1 and 2 map to the gun, red dot and bullet
            // slots.
            switch (curShowItem.itemType)
            {
                case 0:
                    GameController.gunPrefab = curShowItem.itemPrefab.GetComponent<ShootingGun>();
                    break;
                case 1:
                    GameController.redDotPrefab = curShowItem.itemPrefab.GetComponent<ShootingRedDot>();
                    break;
                case 2:
                    GameController.bulletPrefab = curShowItem.itemPrefab.GetComponent<ShootingBullet>();
                    break;
            }
            // Refreshing after the slot change relabels the choose button as equipped, since
            // IsEauipped now matches.
            ShowCurrentButton();
            // Saves itemID, the index within the current page, under that type's PlayerPrefs key.
            SaveChooseItem(curShowItem.itemType);
        }
    }
    #endregion
    #region 设置按钮颜色
    /// <summary>
    /// 设置选择项
    /// </summary>
    /// <param name="selectButton"></param>
    private void SetSelectPageButton(GUI_Button selectButton)
    {
        // All three tabs are dimmed first and the selected one is tinted last, so exactly one
        // shows buttonShowColor; null tabs are skipped.
        if (gunsPageButton != null)
        {
            gunsPageButton.targetGraphic.color = buttonHideColor;
        }

        if (redDotsPageButton != null)
        {
            redDotsPageButton.targetGraphic.color = buttonHideColor;
        }

        if (bulletsPageButton != null)
        {
            bulletsPageButton.targetGraphic.color = buttonHideColor;
        }


        if (selectButton != null)
        {
            selectButton.targetGraphic.color = buttonShowColor;
        }
    }
    #endregion
    #region 玩家选择类
    /// <summary>
    /// 是否已装备
    /// </summary>
    /// <param name="thisData"></param>
    public bool IsEauipped(ItemData thisData)
    {
        // Checks all three slots whatever the item's type, comparing the equipped component's
        // GameObject with the item's prefab.
        if (GameController.gunPrefab != null && GameController.gunPrefab.gameObject == thisData.itemPrefab.gameObject)
        {
            return true;
        }

        if (GameController.redDotPrefab != null && GameController.redDotPrefab.gameObject == thisData.itemPrefab.gameObject)
        {
            return true;
        }

        if (GameController.bulletPrefab != null && GameController.bulletPrefab.gameObject == thisData.itemPrefab.gameObject)
        {
            return true;
        }
        return false;
    }



    /// <summary>
    /// 加载玩家选择的物品
    /// </summary>
    private void LoadChooseItem()
    {
        // A missing key reads as 0, so the first entry of each list is equipped by default. An
        // index at or past the list length, or an entry with no prefab, leaves that slot
        // unchanged.
        int gunID = PlayerPrefs.GetInt("PlayerChooseGunID");
        int redDotID = PlayerPrefs.GetInt("PlayerChooseSnipeMirrorID");
        int bulletID = PlayerPrefs.GetInt("PlayerChooseBulletID");

        if (gunID < gunDatas.Count)
        {
            if (gunDatas[gunID].itemPrefab != null)
            {
                GameController.gunPrefab = gunDatas[gunID].itemPrefab.GetComponent<ShootingGun>();
            }
        }

        if (redDotID < redDotDatas.Count)
        {
            if (redDotDatas[redDotID].itemPrefab != null)
            {
                GameController.redDotPrefab = redDotDatas[redDotID].itemPrefab.GetComponent<ShootingRedDot>();
            }
        }

        if (bulletID < bulletDatas.Count)
        {
            if (bulletDatas[bulletID].itemPrefab != null)
            {
                GameController.bulletPrefab = bulletDatas[bulletID].itemPrefab.GetComponent<ShootingBullet>();
            }
        }
    }
    /// <summary>
    /// 保存玩家选择的物品
    /// </summary>
    private void SaveChooseItem(int itemType)
    {
        // Types outside 0 to 2 save nothing.
        switch (itemType)
        {
            case 0:
                PlayerPrefs.SetInt("PlayerChooseGunID", itemID);
                break;
            case 1:
                PlayerPrefs.SetInt("PlayerChooseSnipeMirrorID", itemID);
                break;
            case 2:
                PlayerPrefs.SetInt("PlayerChooseBulletID", itemID);
                break;
        }
    }
    #endregion


    public override void Show()
    {
        base.Show();
        // Opening always starts on the guns page, rebuilding the rows and the preview.
        arsenalRoot.gameObject.SetActive(true);
        ShowItemList(0);
    }
    public override void Hide()
    {
        base.Hide();
        arsenalRoot.gameObject.SetActive(false);
    }

    /// <summary>
    /// 物品数据类
    /// </summary>
    [System.Serializable]
    public class ItemData
    {
        /// <summary>
        /// Gameplay prefab carrying a ShootingGun, ShootingRedDot or ShootingBullet; InitItemInfo,
        /// Unlock, equipping and IsEauipped all read it.
        /// </summary>
        public GameObject itemPrefab;
        public GameObject uiPrefab
        {
            get { return m_uiPrefab; }
        }

        /// <summary>
        /// Only InitItemInfo sets this, so uiPrefab stays null until that has run.
        /// </summary>
        private GameObject m_uiPrefab;

        private int m_itemType;

        public int itemType
        {
            get { return m_itemType; }
        }

        public ItemInfo itemInfo = new ItemInfo();

        public string AnaliticName;

        /// <summary>
        /// 解析物品属性
        /// </summary>
        public void InitItemInfo()
        {
            // itemInfo is replaced on each call, so earlier values never carry over; with no
            // prefab it keeps default values.
            itemInfo = new ItemInfo();
            if (itemPrefab != null)
            {
                ShootingGun shootingGun = itemPrefab.GetComponent<ShootingGun>();
                ShootingRedDot shootingRedDot = itemPrefab.GetComponent<ShootingRedDot>();
                ShootingBullet shootingBullet = itemPrefab.GetComponent<ShootingBullet>();

                // The blocks run in order, so on a prefab with several of these components the
                // bullet overrides the red dot, which overrides the gun, for both values and type.
                if (shootingGun != null)
                {
                    shootingGun.Load();
                    itemInfo.propertyValue = shootingGun.power;
                    itemInfo.icon = shootingGun.icon;
                    itemInfo.isUnlock = shootingGun.isUnlock;
                    itemInfo.price = shootingGun.price;
                    m_itemType = 0;
                    m_uiPrefab = shootingGun.uiModel;
                }
                if (shootingRedDot != null)
                {
                    shootingRedDot.Load();
                    itemInfo.propertyValue = shootingRedDot.zoom;
                    itemInfo.icon = shootingRedDot.icon;
                    itemInfo.isUnlock = shootingRedDot.isUnlock;
                    itemInfo.price = shootingRedDot.price;
                    m_itemType = 1;
                    m_uiPrefab = shootingRedDot.uiModel;
                }
                if (shootingBullet != null)
                {
                    shootingBullet.Load();
                    itemInfo.propertyValue = shootingBullet.windResistance;
                    itemInfo.icon = shootingBullet.icon;
                    itemInfo.isUnlock = shootingBullet.isUnlock;
                    itemInfo.price = shootingBullet.price;
                    m_itemType = 2;
                    m_uiPrefab = shootingBullet.uiModel;
                }
            }
        }

        /// <summary>
        /// 解锁物品
        /// </summary>
        public void Unlock()
        {
            // Unlocks every matching component on the prefab and marks the cached itemInfo, so
            // ShowCurrentButton sees the change without another InitItemInfo.
            ShootingGun shootingGun = itemPrefab.GetComponent<ShootingGun>();
            ShootingRedDot shootingRedDot = itemPrefab.GetComponent<ShootingRedDot>();
            ShootingBullet shootingBullet = itemPrefab.GetComponent<ShootingBullet>();

            if (shootingGun != null)
            {
                shootingGun.Unlock();
            }
            if (shootingRedDot != null)
            {
                shootingRedDot.Unlock();
            }
            if (shootingBullet != null)
            {
                shootingBullet.Unlock();
            }
            itemInfo.isUnlock = true;
        }
    }


    /// <summary>
    /// 物品属性类
    /// </summary>
    public class ItemInfo
    {
        public ShootingPropertyValue propertyValue;//物品属性image
        public Sprite icon;//物品Icon
        public bool isUnlock;//是否已解锁
        public int price;//物品的购买价格
    }
}
