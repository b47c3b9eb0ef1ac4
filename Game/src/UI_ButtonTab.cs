/*
 * Styles one tab of a menu bar, switching it between a highlighted and a dimmed look. It finds its
 * background, button, name text and icon on itself and its children. It runs in edit mode too, and
 * each public method calls Awake itself when its reference is still empty, so it works before
 * Unity has run Awake.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
public class UI_ButtonTab : MonoBehaviour
{
    public enum UIType
    {
        GameLevel,//关卡
        Hunt,//狩猎
        Battle,//对战
        Arsenal,//军械库
        Store,//商店
    }

    private Image background;
    private Image iconImage;
    private GUI_Button button;
    private Text nameUI;
    private Transform iconUI;
    public UIType uiType;

    private int m_id;
    /// <summary>
    /// The id property and SetID write the same field.
    /// </summary>
    public int id
    {
        get { return m_id; }
        set { m_id = value; }
    }

    public Color highlightColor = Color.green;
    public Color standardColor = Color.white;
    private void Awake()
    {
        background = GetComponent<Image>();
        button = GetComponent<GUI_Button>();
        // Requires children named Name and Icon, the latter with a child IconImage; if one is
        // missing, Find returns null and the GetComponent call throws.
        nameUI = transform.Find("Name").GetComponent<Text>();
        iconUI = transform.Find("Icon");
        iconImage = iconUI.Find("IconImage").GetComponent<Image>();
    }

    /// <summary>
    /// 设置ID
    /// </summary>
    /// <param name="setID"></param>
    public void SetID(int setID)
    {
        m_id = setID;
    }

    /// <summary>
    /// 高亮显示
    /// </summary>
    public void Highlight()
    {
        if (nameUI == null)
            Awake();
        background.color = highlightColor;
        // Only alpha changes: the name shows at full opacity here and at 0 when cleared, keeping
        // its RGB.
        nameUI.color = new Color(nameUI.color.r, nameUI.color.g, nameUI.color.b, 1);
        // Highlighted tabs move the icon 70 units left at full size; ClearHighlight centres it at
        // 70% scale and grays it to 0.7.
        iconUI.localPosition = new Vector3(-70, 0, 0);
        iconUI.localScale = Vector3.one;
        if (iconImage != null)
        {
            iconImage.color = Color.white;
        }
    }

    /// <summary>
    /// 取消高亮显示
    /// </summary>
    public void ClearHighlight()
    {
        if (nameUI == null)
            Awake();
        background.color = standardColor;
        nameUI.color = new Color(nameUI.color.r, nameUI.color.g, nameUI.color.b, 0);
        iconUI.localPosition = new Vector3(0, 0, 0);
        iconUI.localScale = Vector3.one * 0.7f;
        if (iconImage != null)
        {
            iconImage.color = new Color(0.7f, 0.7f, 0.7f, 1);
        }
    }

    /// <summary>
    /// 设置UI大小
    /// </summary>
    /// <param name="width"></param>
    /// <param name="high"></param>
    public void SetSize(float width, float high)
    {
        if (background == null)
            Awake();
        background.rectTransform.sizeDelta = new Vector2(width, high);
    }

    /// <summary>
    /// 设置按钮按下事件
    /// </summary>
    /// <param name="buttonEvent"></param>
    public void SetNewListener(GUI_Button.OnGUI_ButtonEventClick buttonEvent)
    {
        if (button == null)
            Awake();
        button.SetNewListener(buttonEvent);
    }
}
