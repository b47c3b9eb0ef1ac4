/*
 * Builds the hunt level-select screen from GameLevelManager. Show creates group buttons as needed
 * and loads every level's saved data to find the last unlocked level. It then lists that level's
 * group and fills the info panel. Group and level buttons are pooled in two lists and reused
 * across Show calls, with extra level buttons hidden. Clicking a level changes currentLevel and
 * refreshes the info panel, and the play button hands that level to GameController before loading
 * its scene.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Acme.Localization.Interfaces;
using Zenject;
using DefaultNamespace;
using Advertising.Enums;

public class UI_HuntUI : Cyvotor_ComponentSingletonObject<UI_HuntUI>
{
    public GameLevelManager levelManager;

    [Header("LevelListUI")]
    public Transform groupRoot;
    public Transform levelRoot;
    public Transform comingSoonUI;
    public UI_Hunt_GroupUI groupUI;
    public UI_Hunt_LevelUI levelUI;

    [Header("LevelInfoUI")]
    public GameObject unlockUI;
    public GameObject lockUI;
    public GUI_Button playButton;
    public Text levelText;
    public Text killText;
    public Text lockText;
    public Text[] starTexts;

    /// <summary>
    /// Pools of spawned buttons. They only grow, and level entries beyond the current group's level
    /// count are deactivated rather than destroyed.
    /// </summary>
    private List<UI_Hunt_GroupUI> groupUIs = new List<UI_Hunt_GroupUI>();
    private List<UI_Hunt_LevelUI> levelUIs = new List<UI_Hunt_LevelUI>();
    
    /// <summary>
    /// Both persist between Show calls, so a later Show keeps the previous choice unless an
    /// unlocked level found during the scan replaces it.
    /// </summary>
    private int currentGroupID;
    private GameLevel currentLevel;
    private ILocalization _localization;

    [Inject]
    private void Initialize(ILocalization localization)
    {
        _localization = localization;
    }

    private void Start()
    {
        playButton.SetNewListener(playButton_OnClick);
    }

    public override void Show()
    {
        base.Show();

        for (int i = 0; i < levelManager.groupCount; i++)
        {
            GameLevelGroup group = levelManager.GetGroup(i);

            // A group button is created only when the pool is short, and its listener is attached
            // once at creation, so reopening the screen reuses the buttons.
            if (i >= groupUIs.Count)
            {
                GameObject go = Instantiate(groupUI.gameObject, groupRoot);
                UI_Hunt_GroupUI ui = go.GetComponent<UI_Hunt_GroupUI>();

                groupUIs.Add(ui);
                ui.GetComponent<GUI_Button>().SetNewListener(GroupOnClick);
            }

            groupUIs[i].SetGroupID(i);

            for (int j = 0; j < group.levelCount; j++)
            {
                GameLevel info = group.GetLevel(j);
                info.LoadData();
                // Levels are walked group by group, and each unlocked level overwrites the choice,
                // so the last unlocked one wins. If group 0 levels 0–4 and group 1 levels 0–1 are
                // unlocked, group 1 level 1 is chosen. When nothing was chosen before, the first
                // level seen is the fallback.
                if (info.isUnlock)
                {
                    currentGroupID = i;
                    currentLevel = info;
                }

                if (currentLevel == null)
                {
                    currentLevel = info;
                }
            }
        }

        ShowGroupLevel(currentGroupID);
        ShowLevelInfo();
    }

    private void GroupOnClick(GameObject go)
    {
        ShowGroupLevel(go.GetComponent<UI_Hunt_GroupUI>().groupID);
    }

    private void ShowGroupLevel(int groupID)
    {
        // An out-of-range id skips the listing and leaves the buttons as they were.
        if (groupID < levelManager.groupCount)
        {
            GameLevelGroup group = levelManager.GetGroup(groupID);
            // The loop covers the larger of the group's level count and the pool size, so showing
            // a 6-level group after a 10-level one fills buttons 0–5 and hides 6–9.
            int length = group.levelCount > levelUIs.Count ? group.levelCount : levelUIs.Count;

            for (int i = 0; i < length; i++)
            {
                if (i >= levelUIs.Count)
                {
                    GameObject go = Instantiate(levelUI.gameObject, levelRoot);
                    UI_Hunt_LevelUI ui = go.GetComponent<UI_Hunt_LevelUI>();

                    levelUIs.Add(ui);
                    ui.GetComponent<GUI_Button>().SetNewListener(LevelOnClick);
                }

                if (i >= group.levelCount)
                {
                    levelUIs[i].gameObject.SetActive(false);
                }
                else
                {
                    levelUIs[i].SetLevel(group.GetLevel(i), _localization.Get("Training.Level"));
                    levelUIs[i].gameObject.SetActive(true);
                }
            }
        }

        // Moving the coming-soon entry to the last sibling keeps it after any newly spawned level
        // buttons.
        comingSoonUI.SetAsLastSibling();
    }

    private void ShowLevelInfo()
    {
        if (currentLevel == null) return;

        currentLevel.LoadData();
        if (currentLevel.isUnlock)
        {
            unlockUI.SetActive(true);
            lockUI.SetActive(false);
        }
        else
        {
            unlockUI.SetActive(false);
            lockUI.SetActive(true);
            if (currentLevel.unlockPremise != null)
            {
                // The "#" in the localized text becomes the prerequisite's 1-based number, so a
                // levelID of 2 shows 3.
                lockText.text = _localization.Get("Hunting.NeedUnlock").Replace("#", (currentLevel.unlockPremise.levelID + 1).ToString());
            }
            else
            {
                lockText.text = _localization.Get("Hunting.NotYetUnlocked");
            }
        }

        if (currentLevel.killGoalData.isFixedOrgan)
        {
            // The fixed organ's enum name goes in front of the localized Kill text.
            killText.text = currentLevel.killGoalData.fixedOrgan.ToString() + " " + _localization.Get("Hunting.Kill");
        }
        else
        {
            killText.text = _localization.Get("Hunting.Kill");
        }
        // starTexts[i] shows the score needed for i + 1 stars.
        for (int i = 0; i < starTexts.Length; i++)
        {
            starTexts[i].text = currentLevel.GetStarScore(i + 1).ToString();
        }
        
        levelText.text = _localization.Get("Training.Level") + ":" + (currentLevel.levelID + 1);
    }

    private void LevelOnClick(GameObject go)
    {
        UI_Hunt_LevelUI ui = go.GetComponent<UI_Hunt_LevelUI>();
        currentLevel = ui.level;
        ShowLevelInfo();
    }

    private void playButton_OnClick(GameObject go)
    {
        if (currentLevel == null) return;

        // The choice is kept in a static field before the scene load, so it outlives the scene
        // change.
        GameController.gameLevelPrefab = currentLevel;
        LoadSceneController.LoadScene(currentLevel.loadSceneName);
    }

    private void SendAnalitic(Result result)
    {
        if (result == Result.Completed)
        {
            var dictionary = new Dictionary<string, object>();
            dictionary.Add("ad_place", "each_huntstart");
            Ads.Instance.SendEvent("ad.impression.interstitial", dictionary);
        }
    }
    
    public override void Hide()
    {
        base.Hide();
    }
}
