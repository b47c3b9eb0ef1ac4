/*
 * Drives one arsenal item cell. SetItemData stores the item, and optionally an ID, then calls
 * UpdateUI, which sets the icon, localized status text, grey shader and lock overlay from the
 * item's unlock state. Update polls UI_ArsenalManagerUI every frame so the equipped overlay and
 * text take precedence while the item is equipped. Localization arrives through Zenject injection.
 */
using UnityEngine;
using UnityEngine.UI;
using Zenject;
using Acme.Localization.Interfaces;

public class UI_Arsenal_ItemUI : MonoBehaviour 
{
    #region Variant
    public Image iconImage;
    public GUI_Button button;
    public Text statusText;
    public GameObject lockUI;
    public GameObject unlockUI;



    private UI_ArsenalManagerUI.ItemData m_itemData;
    private int m_ID;
    private GUI_Materials guiMaterials;

    private ILocalization _localization;
    #endregion

    #region Properties
    public int ID
    {
        get { return m_ID; }
    }
    #endregion



    #region MonoBehaviour
    /// <summary>
    /// Zenject calls this during injection, and both Update and UpdateUI read _localization, so
    /// injection has to happen before either runs.
    /// </summary>
    [Inject]
    private void Initialize(ILocalization localization)
    {
        _localization = localization;
    }



    /// <summary>
    /// Checked every frame so the equipped label follows equip changes made elsewhere. When the
    /// item stops being equipped, UpdateUI sets the status text back once.
    /// </summary>
    private void Update()
    {
        if (UI_ArsenalManagerUI.instance.IsEauipped(m_itemData))
        {
            unlockUI.SetActive(true);
            statusText.text = _localization.Get("Arsenal.Eauipped");
        }
        else if (unlockUI.activeSelf)
        {
            unlockUI.SetActive(false);
            UpdateUI();
        }
    }
    #endregion



    #region Logic Code
    /// <summary>
    /// Устанавливает ссылкку данных предмета
    /// </summary>
    /// <param name="setData">Предмет</param>
    public void SetItemData(UI_ArsenalManagerUI.ItemData setData)
    {
        // GUI_Materials is fetched only here, so UpdateUI must not run before a SetItemData call.
        if (guiMaterials == null)
        {
            guiMaterials = GetComponent<GUI_Materials>();
        }
        
        
        m_itemData = setData;
        UpdateUI();
    }

    /// <summary>
    /// Устанавливает ссылкку данных предмета
    /// </summary>
    /// <param name="setData">Предмет</param>
    public void SetItemData(UI_ArsenalManagerUI.ItemData setData, int setID)
    {
        if (guiMaterials == null)
        {
            guiMaterials = GetComponent<GUI_Materials>();
        }
        
        
        m_itemData = setData;
        // Only this overload sets m_ID; the other overload keeps whatever ID was set before, which
        // is 0 by default.
        m_ID = setID;
        
        UpdateUI();
    }



    /// <summary>
    /// Обновляет интерфейс предмета
    /// </summary>
    public void UpdateUI()
    {
        if (m_itemData.itemInfo.icon != null)
        {
            iconImage.sprite = m_itemData.itemInfo.icon;
        }



        // Unlocked items drop the grey shader and hide both overlays, while locked ones turn grey
        // and show lockUI. unlockUI is hidden in both cases, leaving Update to show it when the
        // item is equipped.
        if (m_itemData.itemInfo.isUnlock == true)
        {
            guiMaterials.CancelGrayShader();

            statusText.text = _localization.Get("Arsenal.Bullets");

            unlockUI.SetActive(false);
            lockUI.SetActive(false);
        }
        else
        {
            guiMaterials.SetGrayShader();

            statusText.text = _localization.Get("Arsenal.Lock");

            unlockUI.SetActive(false);
            lockUI.SetActive(true);
        }
    }

    /// <summary>
    /// Устанавливает новый метод для подключения
    /// </summary>
    public void SetNewListener(GUI_Button.OnGUI_ButtonEventClick clickEvent)
    {
        button.SetNewListener(clickEvent);
    }
    #endregion
}
