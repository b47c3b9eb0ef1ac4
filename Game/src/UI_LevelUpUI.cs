/*
 * Shows a level-up reward window. ShowWindow, called from outside, refreshes the reward and opens
 * the window only once the player level has risen above _curentLevel. RefreshData recomputes the
 * reward from PlayerDataManager's level array as (200 + level × 50) times _x2Reward, and a watched
 * video raises that multiplier to 2. Taking the reward adds the gold, moves the baseline up to the
 * current level and resets the multiplier.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_LevelUpUI : Cyvotor_ComponentSingletonObject<UI_LevelUpUI>
{
    [SerializeField] private GameObject _upLevelWindow;
    [SerializeField] private Text      _rewardText;
    [SerializeField] private Text      _levelText;

    [SerializeField] private GUI_Button _takeButton;
    [SerializeField] private GUI_Button _videoButton;

    private int _x2Reward;
    private int _reward;
    /// <summary>
    /// Index 0 holds the zero-based player level.
    /// </summary>
    private int[] _levelData;
    private int _curentLevel;
    void Start()
    {
        _levelData = PlayerDataManager.inter.playerLevelData;
        // The level at Start is the baseline, and each taken reward moves it up; the window opens
        // only if the player level is higher later.
        _curentLevel = _levelData[0];
        _x2Reward = 1;

        _videoButton.SetActive(true);
        _upLevelWindow.SetActive(false);

        _takeButton.SetNewListener(TakeReward);
        _videoButton.SetNewListener(ShowVideo);
    }

    private void ShowVideo(GameObject go)
    {
        if (Ads.Instance.Advertise.Controller.Video().IsReady())
            Ads.Instance.Advertise.Controller.Video().Show(X2Coins);
    }

    private void X2Coins(Advertising.Enums.Result result)
    {
        switch (result)
        {
            case Advertising.Enums.Result.Ok:
                // Doubles the reward and refreshes the shown amount. The button is hidden so each
                // reward can be doubled only once.
                _x2Reward = 2;
                _videoButton.SetActive(false);
                RefreshData();
                break;
            case Advertising.Enums.Result.ConnectionError:
            case Advertising.Enums.Result.Fail:
            case Advertising.Enums.Result.NotReady:
                break;
        }
    }

    private void TakeReward(GameObject go)
    {
        PlayerDataManager.inter.gold += _reward;
        // After the reward is taken, the window won't reopen until the level rises again.
        _curentLevel = _levelData[0];
        _x2Reward = 1;
        Hide();
    }

    public void ShowWindow()
    {
        RefreshData();

        // Without a level gain since Start or the last taken reward the window stays closed,
        // though the video button is still set.
        if (_curentLevel < _levelData[0])
        {
            _upLevelWindow.SetActive(true);
        }

        if (!Ads.Instance.Advertise.Controller.Video().IsReady())
        {
            _videoButton.SetActive(false);
        }
        else
        {
            _videoButton.SetActive(true);
        }
    }

    private void RefreshData()
    {
        _levelData = PlayerDataManager.inter.playerLevelData;
        // For level 3 the reward is 200 + 150 = 350, or 700 after the video.
        _reward    = (200 +_levelData[0] * 50) * _x2Reward;

        _rewardText.text = _reward.ToString();
        // The shown level is one-based.
        _levelText.text = (_levelData[0] + 1).ToString();
    }
}
