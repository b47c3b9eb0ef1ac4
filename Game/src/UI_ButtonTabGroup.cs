/*
 * Lays out a row of tab buttons across the group's width and switches which top-level screen is
 * visible when a tab is clicked. Layout runs through CalculateLayoutInputHorizontal, which calls
 * ResetButtons to size and place each button from the RectTransform width; the other layout
 * overrides do nothing. Start wires each button's click to ShowUI, hides all five screens, then
 * shows the current one. The selected tab is a static field, so every instance shares it. ShowUI
 * hides the old screen, stores the new type, lays the buttons out again and shows the new screen.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_ButtonTabGroup : LayoutGroup
{
    public UI_ButtonTab[] buttons;
    public float buttonHigh = 100f;

    /// <summary>
    /// Static and starting at Battle, so the first Start shows the Battle screen unless an earlier
    /// instance already changed the selection.
    /// </summary>
    private static UI_ButtonTab.UIType m_currentButtonID = UI_ButtonTab.UIType.Battle;
    /// <summary>
    /// ResetButtons overwrites this from the RectTransform before reading it.
    /// </summary>
    private float groupWidth = 1080f;

    public UI_ButtonTab.UIType currentButtonID {
        get { return m_currentButtonID;}
    }

    protected override void OnTransformChildrenChanged()
    {
        // Marking the layout dirty makes Unity rebuild it, which reaches ResetButtons through
        // CalculateLayoutInputHorizontal.
        SetDirty();
    }

    public override void SetLayoutVertical()
    {
    }

    public override void SetLayoutHorizontal()
    {
    }

    public override void CalculateLayoutInputHorizontal()
    {
        base.CalculateLayoutInputHorizontal();
        // Buttons are repositioned on every layout rebuild, so a change in the group's size also
        // moves them.
        ResetButtons();
    }

    public override void CalculateLayoutInputVertical()
    {
    }

    protected override void Start()
    {
        base.Start();
        for (int i = 0; i < buttons.Length; i++)
        {
            buttons[i].SetNewListener(button_Onlick);
        }

        // Hiding everything first leaves only the selected screen visible after the next line.
        HideUI();
        SetUIActive(currentButtonID, true);
    }

    private void ResetButtons()
    {
        if (buttons.Length <= 0)
            return;

        RectTransform rect = GetComponent<RectTransform>();
        groupWidth = rect.rect.width;

        // The selected tab takes two slots, so the width is split into count plus one parts: 1080
        // across 5 buttons gives 180 each, with 360 for the selected tab, and 4 × 180 + 360 =
        // 1080.
        float buttonWidth = groupWidth / (buttons.Length + 1);
        float highlightWidth = 0f;
        for (int i = 0; i < buttons.Length; i++)
        {
            UI_ButtonTab button = buttons[i];
            if (button.uiType == currentButtonID)
            {
                button.SetSize(buttonWidth * 2f, buttonHigh + 20f);
                // The selected tab is raised by 10 and made 20 taller. For i = 2, n = 5 and w =
                // 180: 360 - 450 + 90 = 0.
                button.transform.localPosition = new Vector3(i * buttonWidth - buttons.Length * buttonWidth * 0.5f + buttonWidth * 0.5f, 10f, 0f);
                button.Highlight();
                // Every button after the selected one shifts right by one extra slot to clear the
                // double-width tab. For i = 3 that gives 540 - 450 + 180 = 270.
                highlightWidth = buttonWidth;
            }
            else
            {
                button.SetSize(buttonWidth, buttonHigh);
                button.transform.localPosition = new Vector3(i * buttonWidth - buttons.Length * buttonWidth * 0.5f + highlightWidth, 0f, 0f);
                button.ClearHighlight();
            }
            // The id is simply the button's index in the array.
            button.id = i;
        }
    }

    void button_Onlick(GameObject go)
    {
        ShowUI(go.GetComponent<UI_ButtonTab>().uiType);
    }

    public void ShowUI(UI_ButtonTab.UIType type)
    {
        // Clicking the current tab does nothing, and Hunt never becomes the current screen through
        // this path.
        if (type == m_currentButtonID || type == UI_ButtonTab.UIType.Hunt)
            return;
        // The old screen is hidden before the stored type changes, because SetUIActive finds the
        // screen from that type.
        SetUIActive(m_currentButtonID, false);
        m_currentButtonID = type;
        ResetButtons();
        SetUIActive(m_currentButtonID, true);
    }

    void HideUI()
    {
        // These calls check each singleton for null, unlike SetUIActive, which calls the instances
        // directly.
        if (UI_GameLevelListUI.instance != null)
            UI_GameLevelListUI.instance.Hide();
       
        if (UI_HuntUI.instance != null)
            UI_HuntUI.instance.Hide();
       
        if (UI_BattleUI.instance != null)
            UI_BattleUI.instance.Hide();
        
        if (UI_ArsenalManagerUI.instance != null)
            UI_ArsenalManagerUI.instance.Hide();
        
        if (UI_StoreManagerUI.instance != null)
            UI_StoreManagerUI.instance.Hide();
        
    }

    void SetUIActive(UI_ButtonTab.UIType uiID, bool isShow)
    {
        // Outside play mode the screen singletons are not touched at all.
        if (!Application.isPlaying)
            return;

        switch (uiID)
        {
            case UI_ButtonTab.UIType.GameLevel :
                if(isShow)
                    UI_GameLevelListUI.instance.Show();
                else
                    UI_GameLevelListUI.instance.Hide();
                break;
            case UI_ButtonTab.UIType.Hunt :
                if(isShow)
                    UI_HuntUI.instance.Show();
                else
                    UI_HuntUI.instance.Hide();
                break;
            case UI_ButtonTab.UIType.Battle :
                if(isShow)
                    UI_BattleUI.instance.Show();
                else
                    UI_BattleUI.instance.Hide();
                break;
            case UI_ButtonTab.UIType.Arsenal :
                if(isShow)
                    UI_ArsenalManagerUI.instance.Show();
                else
                    UI_ArsenalManagerUI.instance.Hide();
                break;
            case UI_ButtonTab.UIType.Store :
                if(isShow)
                    UI_StoreManagerUI.instance.Show();
                else
                    UI_StoreManagerUI.instance.Hide();
                break;
        }
    }
}
