/*
 * Runs the main-menu top bar. Start hides the banner ad, wires the coin, settings, statistics and
 * million-gold buttons, and fills in the name, level and experience from Global and
 * PlayerDataManager. It also opens Rate_Us_UI after five level wins or after a battle or hunting
 * win, flags that UI_LevelCompleteUI sets, unless RateUsDone exists. Update keeps the gold text
 * current every frame.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DefaultNamespace;

public class UI_MainTopUI : Cyvotor_ComponentSingletonObject<UI_MainTopUI>
{
    [SerializeField] private Text _playerNameText;
    public Text goldText;
    public Text levelText;
    public Text expText;
    public Slider expScrollbar;
    public GUI_Button moreCoinButton;
    public GUI_Button settingButton;
    public UI_ButtonTabGroup buttonGroup;

    [SerializeField] private GUI_Button _statisticButton;
    [SerializeField] private GameObject[] _gamePanels;
    [SerializeField] private GameObject _statPanels;

    [SerializeField] private GUI_Button _millioner;
    private void Start()
    {
        Ads.Instance.Advertise.Controller.Banner().Hide();

        _millioner.SetNewListener(GiveOneMillion);
        moreCoinButton.SetNewListener(moreCoinButton_OnClick);
        settingButton.SetNewListener(settingButton_OnClick);

        _statisticButton.SetNewListener(StatisticOpen);

        _playerNameText.text = Global.PlayerName;

        int[] playerLevelData = PlayerDataManager.inter.playerLevelData;
        // playerLevelData holds the level, the current experience and the experience needed. The
        // level is shown one-based.
        levelText.text = (playerLevelData[0] + 1).ToString();
        expText.text = playerLevelData[1] + "/" + playerLevelData[2];
        // Multiplying by 1.0f makes the fill a float fraction: 30 of 120 gives 0.25 instead of
        // integer 0.
        expScrollbar.value = (playerLevelData[1] * 1.0f) / playerLevelData[2];

        Debug.Log("---Global.WinLevelsCount = " + Global.WinLevelsCount);
        Debug.Log("---PlayerPrefs.HasKey(RateUsDone) = " + PlayerPrefs.HasKey("RateUsDone"));

        // Each condition that holds calls ShowWindow, so one Start can call it up to three times.
        if (Global.WinLevelsCount >= 5 && !PlayerPrefs.HasKey("RateUsDone"))
        {
            Rate_Us_UI.instance.ShowWindow();
        }
        if (PlayerPrefs.HasKey("BattleWin") && !PlayerPrefs.HasKey("RateUsDone"))
        {
            Rate_Us_UI.instance.ShowWindow();
        }
        if (PlayerPrefs.HasKey("HuntingWin") && !PlayerPrefs.HasKey("RateUsDone"))
        {
            Rate_Us_UI.instance.ShowWindow();
        }
    }

    private void GiveOneMillion(GameObject go)
    {
        // Adds 1,000,000 gold; Update shows the new total on the next frame.
        PlayerDataManager.inter.gold += 1000000;
    }

    private void Update()
    {
        // Rewriting the text every frame picks up gold changes made anywhere.
        goldText.text = PlayerDataManager.inter.gold.ToString();
    }

    public void SetNamePlayer(string value)
    {
        _playerNameText.text = value;
    }

    private void StatisticOpen(GameObject go)
    {
        // Hides every game panel and shows only the statistics panel.
        int length = _gamePanels.Length;

        for (int i = 0; i < length; i++)
        {
            _gamePanels[i].SetActive(false);

        }
        _statPanels.SetActive(true);
        Ads.Instance.SendEvent("Player", new Dictionary<string, object>());
    }
    private void moreCoinButton_OnClick(GameObject go)
    {
        buttonGroup.ShowUI(UI_ButtonTab.UIType.Store);
    }

    private void settingButton_OnClick(GameObject go)
    {
        UI_GameSettingUI.instance.Show();
        Ads.Instance.SendEvent("Settings", new Dictionary<string, object>());
    }
}
