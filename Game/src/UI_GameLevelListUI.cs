/*
 * Builds the level-select screen: one grid of level icons per level group, a panel with the
 * selected level's name and three star-score thresholds, and a play button that starts the level,
 * sometimes through a rewarded video or an interstitial ad. Awake sizes the scroll cells and grid
 * spacing from the parent canvas width. It reuses levelRoot for group 0, clones it for each
 * further group, then fills every group. Each unlocked level in turn becomes lastUnlockIcon, so
 * the last unlocked level shown ends up selected, and Play targets it. Start presses Play by
 * itself when StartLevelsCount is below 1.
 */
using DefaultNamespace;
using UnityEngine;
using System.Collections.Generic;
using Acme.Localization.Interfaces;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Zenject;

public class UI_GameLevelListUI : Cyvotor_ComponentSingletonObject<UI_GameLevelListUI>
{
    /// <summary>
    /// Ends as the index of the last group that holds an unlocked level, because ShowGroup
    /// overwrites it for each one.
    /// </summary>
    public static int unlockGroupID;
    
    public GameLevelManager levelManager;
    public UI_GameLevel_LevelIcon levelIcon;
    public Transform levelGroupRoot;
    public Transform levelRoot;
    public Transform lastFlash;
    [Header("Level Info")] 
    public Text levelName;
    public Text[] starScoreText;
    public GUI_Button playButton;

    private int currentGroupID;
    UI_GameLevel_LevelIcon lastUnlockIcon;
    Canvas canvas;
    GUI_ScrollChildCenter childCenter;

    private ILocalization _localization;

    [Inject]
    private void Initialize(ILocalization localization)
    {
        _localization = localization;
    }

    public override void Awake()
    {
        base.Awake();
        canvas = gameObject.GetComponentInParent<Canvas>();
        childCenter = gameObject.GetComponentInChildren<GUI_ScrollChildCenter>();
        // Each scroll cell is the canvas width minus 600 wide and 2400 tall, so a 1080-wide canvas
        // gives 480 × 2400.
        childCenter.content.GetComponent<GridLayoutGroup>().cellSize = new Vector2(canvas.GetComponent<RectTransform>().rect.width - 600f, 2400f);

        Transform[] groups = new Transform[levelManager.groupCount];
        // Horizontal spacing is a quarter of the width left after 1200, capped at 230: a 2000-wide
        // canvas gives 200, and a 2400-wide one gives 300, capped to 230.
        float width = (canvas.GetComponent<RectTransform>().rect.width - 1200f) / 4f;
        width = width > 230f ? 230f : width;
        levelRoot.GetComponent<GridLayoutGroup>().spacing = new Vector2(width, 157f);
        for (int i = 0; i < levelManager.groupCount; i++)
        {
            if (i == 0)
            {
                groups[i] = levelRoot;
            }
            else
            {
                // The clones copy levelRoot's GridLayoutGroup, so the spacing set above must come
                // first.
                groups[i] = Instantiate(levelRoot, levelGroupRoot);
            }
        }
        // Groups are filled in a separate loop so the clones are made while levelRoot is still
        // empty; otherwise they would copy group 0's icons.
        for (int i = 0; i < levelManager.groupCount; i++)
        {
            ShowGroup(i, groups[i]);
        }
        playButton.SetNewListener(PlayButton_OnClick);
        
        // Opening the level list resets the time scale to normal.
        Time.timeScale = 1;
    }

    private void Start()
    {
        // On a first launch, with no levels started yet, the current level starts straight away.
        if (Global.StartLevelsCount < 1)
        {
            PlayButton_OnClick(gameObject);
            Debug.Log("!!!Первый запуск!!!");
        }
    }

    void ShowGroup(int index, Transform root)
    {
        if (index >= levelManager.groupCount)
            return;
        GameLevelGroup group = levelManager.GetGroup(index);
        for (int i = 0; i < group.levelCount; i++)
        {
            GameLevel level = group.GetLevel(i);
            UI_GameLevel_LevelIcon icon = GetLevelIcon(root);
            
            icon.SetLevel(level);
            // Every unlocked level replaces the selection, so the last one wins.
            if (level.isUnlock)
            {
                unlockGroupID = index;
                ShowLevelInfo(icon);
            }
        }
    }

    UI_GameLevel_LevelIcon GetLevelIcon(Transform root)
    {
        GameObject go = Instantiate(levelIcon.gameObject, root);
        UI_GameLevel_LevelIcon icon = go.GetComponent<UI_GameLevel_LevelIcon>();
        icon.SetNewListener(LevelIcon_OnClick);
        return icon;
    }

    void ShowLevelInfo(UI_GameLevel_LevelIcon icon)
    {
        lastUnlockIcon = icon;
        // The flash marker moves under the selected icon at its centre, and sibling index 0 draws
        // it behind the icon's other children.
        lastFlash.parent = lastUnlockIcon.transform;
        lastFlash.localPosition = Vector3.zero;
        lastFlash.SetSiblingIndex(0);

        // The level number shown is 1-based.
        levelName.text = _localization.Get("Training.Level") + ":" + (icon.getLevel.levelID + 1);
        for (int i = 0; i < 3; i++)
        {
            // Star thresholds 1 to 3 go into starScoreText[0] to [2], so at least three texts are
            // needed.
            starScoreText[i].text = icon.getLevel.GetStarScore(i + 1).ToString();
        }
    }

    void LevelIcon_OnClick(GameObject go)
    {
        UI_GameLevel_LevelIcon icon = go.GetComponent<UI_GameLevel_LevelIcon>();
        // Clicks on locked levels are ignored.
        if (icon.getLevel.isUnlock)
            ShowLevelInfo(icon);
    }

    void PlayButton_OnClick(GameObject go)
    {
        // Needs lastUnlockIcon to be set, which only happens if some level was unlocked during
        // Awake.
        GameController.gameLevelPrefab = lastUnlockIcon.getLevel;

        if (lastUnlockIcon.getLevel.levelID > Global.StartAdsLevel)
        {
            PlayerPrefs.SetInt("Level5Unlock", 1);
        }
        
        // Without internet the no-internet screen opens and no level starts.
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            // A level not yet unlocked by video starts only from CallbackVideo after a successful
            // video; if no video is ready, nothing loads.
            if (!lastUnlockIcon.getLevel.isVideoUnlock)
            {
                //Показать видеорекламу, если она есть и потом запустить игру
                if (Ads.Instance.Advertise.Controller.Video().IsReady())
                {
                    Ads.Instance.Advertise.Controller.Video().Show(CallbackVideo);
                    Debug.Log("--------Video().Show ");
                }
            }
            else
            {
                SceneManager.LoadScene(lastUnlockIcon.getLevel.loadSceneName);
                Global.StartLevelsCount++;
                int count = Global.StartLevelsCount;
                // The interstitial shows on every second start once LevelXUnlock is set, for
                // example when the count reaches 4.
                if (Global.LevelXUnlock && count % 2 == 0)
                {
                    
                    if (Ads.Instance.Advertise.Controller.Interstitial().IsReady())
                    {
                        Ads.Instance.Advertise.Controller.Interstitial().Show(SendAnalitic);
                    }
                }
            }

            // The start event is sent on both branches and carries the 1-based level number.
            Dictionary<string, object> eventData = new Dictionary<string, object>();
            eventData.Add("Level", lastUnlockIcon.getLevel.levelID + 1);
            Ads.Instance.SendEvent("Level.start", eventData);
        }
        else
        {
            UI_NoInternetUI.instance.Show(); 
        }
        
    }

    void SendAnalitic(Advertising.Enums.Result result)
    {
        // The impression event is only recorded for a successful ad.
        if (result == global::Advertising.Enums.Result.Success)
        {
            Dictionary<string, object> eventData = new Dictionary<string, object>();
            eventData.Add("ad_place", "each_2level");
            Ads.Instance.SendEvent("ad.impression.interstitial", eventData);
        }
    }

    void CallbackVideo(Advertising.Enums.Result result)
    {
        if (result == global::Advertising.Enums.Result.Success)
        {
            // After a successful video the level is marked as unlocked by video, and the scene
            // named "Level" is loaded rather than the level's loadSceneName.
            lastUnlockIcon.getLevel.UnlockVideo();
            SceneManager.LoadScene("Level");
        }
    }
}
