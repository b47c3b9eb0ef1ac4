/*
 * Drives the level-complete screen of the shooting game. Start hides the screen and wires the
 * buttons; Show, called on a win, fills it from GameController's level and gaming data by game
 * mode and goal type, sends analytics events and plays the win sound. Rewarded videos feed three
 * callbacks: one adds the coin reward once more and doubles it, one unlocks the next level, and
 * one resumes play with ten shots. The main and restart handlers are public because the lose and
 * pause screens call them too. The watchVideo flag, set by a resume, stops later battle wins from
 * offering the resume video again.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DefaultNamespace;
using Acme.Localization.Interfaces;
using Zenject;

public class UI_LevelCompleteUI : Cyvotor_ComponentSingletonObject<UI_LevelCompleteUI>
{
    public Text scoreText;
    public Image starLevelImage;

    public GUI_Button mainButton;
    public GUI_Button restartButton;
    public GUI_Button nextButton;
    public GUI_Button VideoButton, watchVideoButton;

    public GameObject videoButtonUI, gameLevelUI, battleUI, VideoBulletUI;
    public GameObject IconVideo;
    public Sprite[] starLevelIcon;

    public Cyvotor_AudioSetting completeAudio;
    /// <summary>
    /// Set once a rewarded resume has been given. While it is true, a battle win no longer offers
    /// the resume video.
    /// </summary>
    private bool watchVideo = false;
    /// <summary>
    /// This field is static, so the localization service from Zenject injection is shared by every
    /// instance. Show reads it for the kill-goal text, so injection must have run before the first
    /// Show.
    /// </summary>
    private static ILocalization _localization;
    [Inject]
    void Initialize(ILocalization localization)
    {
        _localization = localization;
    }
    private void Start()
    {
        // Hidden first so the screen stays closed until the game calls Show.
        Hide();

        mainButton.SetNewListener(mainButton_OnClick);
        restartButton.SetNewListener(restartButton_OnClick);
        nextButton.SetNewListener(nextButton_OnClick);
        VideoButton.SetNewListener(ShowVideo);
        watchVideoButton.SetNewListener(watchVideoButton_OnClick);

        // This online check only sets the starting state. Show sets videoButtonUI again from
        // whether a video is ready.
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            videoButtonUI.SetActive(true);
        }
        else
        {
            videoButtonUI.SetActive(false);
        }
    }

    private void ShowVideo(GameObject go)
    {
        // The video plays only when it is ready; otherwise the click does nothing.
        if (Ads.Instance.Advertise.Controller.Video().IsReady())
            Ads.Instance.Advertise.Controller.Video().Show(X2CoinsVideo);
    }
    private void X2CoinsVideo(Advertising.Enums.Result result)
    {
        switch (result)
        {
            case Advertising.Enums.Result.Ok:
                // The current reward is added to gold once more and the stored reward is doubled.
                // With rewardCoin 50, gold rises by 50 and rewardCoin becomes 100. The button is
                // then hidden so the bonus can't be claimed twice on this showing.
                PlayerDataManager.inter.gold += GameController.instance.gamingData.rewardCoin;
                GameController.instance.gamingData.rewardCoin *= 2;
                videoButtonUI.SetActive(false);
                Ads.Instance.SendEvent("coinx2",new Dictionary<string, object>());
                Ads.Instance.SendEvent("ad.impression.vast",new Dictionary<string, object>{ { "ad_place", "Level_Complete_X2Coins" } });
                break;
            // Failed or unavailable videos give nothing and leave the button visible.
            case Advertising.Enums.Result.ConnectionError:
            case Advertising.Enums.Result.Fail:
            case Advertising.Enums.Result.NotReady:
                break;
        }
    }

    public override void Show()
    {
        base.Show();

        switch (GameController.instance.gameLevel.gameMode)
        {
            case ShootingGameMode.Levels:
                //увеличиваем счётчик выигранных уровней в Globals
                Global.WinLevelsCount++;

                gameLevelUI.SetActive(true);
                battleUI.SetActive(false);
                // levelID is zero-based, so the event reports level numbers starting from 1.
                Ads.Instance.SendEvent("Sniper.camp", new Dictionary<string, object> { { "Level.complete", GameController.instance.gameLevel.levelID + 1 } });
                // Both buttons are turned on before the tutorial check. While tutorial step 4 is
                // not done, the check hides them again, so the player has to follow the tutorial.
                restartButton.gameObject.SetActive(true);
                nextButton.gameObject.SetActive(true);
                if (!UI_TutorUI.instance.IsTutorDone(4))
                {
                    restartButton.gameObject.SetActive(false);
                    nextButton.gameObject.SetActive(false);
                    UI_TutorUI.instance.ShowTutor(4, Vector3.zero);
                }

                #region //получаем номер текущей звезды
                // starLevel counts from 1, so it is turned into a zero-based icon index: starLevel
                // 3 picks starLevelIcon[2]. A starLevel of 0 gives -1, fails the range check and
                // leaves the sprite unchanged.
                int currLevelStar = GameController.instance.gamingData.starLevel - 1;

                if (currLevelStar < starLevelIcon.Length && currLevelStar >= 0)
                {
                    starLevelImage.sprite = starLevelIcon[currLevelStar];
                } 
                #endregion

                #region Видео анлок для следущего уровня
                GameLevel nextLevel = GameController.instance.gameLevel.GetNextLevel();

                // The video icon marks that the next level still needs a rewarded video.
                // nextButton_OnClick uses the same isVideoUnlock test.
                if (nextLevel.isVideoUnlock == false)
                {
                    IconVideo.SetActive(true);
                } else
                {
                    IconVideo.SetActive(false);
                }
                #endregion
                break;

            case ShootingGameMode.Battle:
                //это делается чтобы можно было обквадить ребёнка, показать рейтинга
                PlayerPrefs.SetString("BattleWin","True");


                // UI_MainTopUI.Start checks the BattleWin key, together with RateUsDone, before
                // opening the rate window.
                gameLevelUI.SetActive(false);
                battleUI.SetActive(true);
                restartButton.gameObject.SetActive(false);
                nextButton.gameObject.SetActive(false);

                // The battle panel's own component fills in the battle results.
                battleUI.GetComponent<UI_Game_BattleCompleteUI>().Show();

                #region Блок отвечающий за показ кнопки видео
                // The resume offer needs a connection, an unused resume and a ready video. On any
                // path where no branch sets it, VideoBulletUI keeps its previous state.
                if (Application.internetReachability != NetworkReachability.NotReachable)
                {
                    if (watchVideo == false)
                    {
                        if (Ads.Instance.Advertise.Controller.Video().IsReady()) VideoBulletUI.SetActive(true);
                    }
                    else
                    {
                        VideoBulletUI.SetActive(false);
                    }
                }
                #endregion
                break;
        }

        //在显示关卡胜利条件
        switch (GameController.instance.gameLevel.goalType)
        {
            case ShootingGameGoalType.Score:
                // Shows the score against the three-star score, for example 1800/2500.
                scoreText.text = GameController.instance.gamingData.gameScore + "/" + GameController.instance.gameLevel.GetStarScore(3);
                break;
            case ShootingGameGoalType.Kill:
                // UI_MainTopUI reads HuntingWin the same way it reads BattleWin.
                PlayerPrefs.SetString("HuntingWin","True");

                // The kill goal hides the next button, even after the levels branch turned it on.
                nextButton.gameObject.SetActive(false);
                // Reads as the localized label, then kills made over kills required, for example
                // label:7/10.
                scoreText.text = _localization.Get("Hunting.Kill") + ":" + GameController.instance.gamingData.curKillCout + "/" + GameController.instance.gamingData.maxKillCount;
                Dictionary<string, object> huntEvent = new Dictionary<string, object> { { "Level", GameController.instance.gameLevel.levelID + 1 } };
                
                #region //определяем цвет медали 
                // This uses the same zero-based star index as above: 0, 1 and 2 give bronze,
                // silver and gold. Any other index, in range or not, leaves the color empty, and
                // the Medal entry is still sent.
                int currStar = GameController.instance.gamingData.starLevel - 1;
                string medalColor = string.Empty;

                if (currStar < starLevelIcon.Length && currStar >= 0)
                {

                        switch (currStar)
                        {
                            case 0:
                                medalColor = "bronze";
                                break;
                            case 1:
                                medalColor = "silver";
                                break;
                            case 2:
                                medalColor = "gold";
                                break;
                        
                        }
                }
                huntEvent.Add("Medal", medalColor);
                Ads.Instance.SendEvent("Hunt.Level.complete", huntEvent);

                #endregion

                break;
        }

        //播放关卡完成音乐
        Cyvotor_AudioManager.inter.Play(completeAudio);
        // This replaces the online check from Start: the coin-doubling button is shown exactly
        // when a video is ready at this moment.
        if (Ads.Instance.Advertise.Controller.Video().IsReady()) 
        {
            videoButtonUI.SetActive(true);
        }
        else
        {
            videoButtonUI.SetActive(false);
        }
    }

    /// <summary>
    /// Public because UI_LevelLoseUI and UI_PauseUI reuse it. It loads the scene named Level.
    /// </summary>
    public void mainButton_OnClick(GameObject go)
    {
        Ads.Instance.SendEvent("main",new Dictionary<string, object>{});
        SceneManager.LoadScene("Level");
    }

    /// <summary>
    /// Reloads the current level's scene, which restarts the level. The lose screen reuses this
    /// handler.
    /// </summary>
    public void restartButton_OnClick(GameObject go)
    {
        Ads.Instance.SendEvent("repeat", new Dictionary<string, object> { });
        SceneManager.LoadScene(GameController.instance.gameLevel.loadSceneName);
    }

    private void nextButton_OnClick(GameObject go)
    {
        GameLevel nextLevel = GameController.instance.gameLevel.GetNextLevel();
        // Kept in a field because the video callback runs later and needs to know which level to
        // unlock.
        _nextLevel = nextLevel;
        // A locked level only plays the unlock video, and only if one is ready. The level is not
        // loaded then, so after unlocking the player presses next again. An unlocked level is set
        // as GameController.gameLevelPrefab before its scene loads.
        if (nextLevel.isVideoUnlock == false)
        {
            if (Ads.Instance.Advertise.Controller.Video().IsReady())
                Ads.Instance.Advertise.Controller.Video().Show(VideoUnblockLevel);
        }
        else
        {
            GameController.gameLevelPrefab = nextLevel;
            Ads.Instance.SendEvent("Sniper.camp", new Dictionary<string, object> { { "Level.start", nextLevel.levelID + 1 } });

            SceneManager.LoadScene(nextLevel.loadSceneName);
        }
       

        // Sent on every click, whether a level was loaded or a video was requested.
        Ads.Instance.SendEvent("next", new Dictionary<string, object> { });
    }

    private GameLevel _nextLevel;
    private void VideoUnblockLevel(Advertising.Enums.Result result)
    {
        switch (result)
        {
            case Advertising.Enums.Result.Ok:
                // Unlocks the level stored by the last next click and clears the video icon. The
                // screen stays open.
                _nextLevel.UnlockVideo();

                IconVideo.SetActive(false);
                Ads.Instance.SendEvent("ad.impression.vast",new Dictionary<string, object>{ { "ad_place", "Next_Level_Unblock_Level" } });
                break;
            case Advertising.Enums.Result.ConnectionError:
                break;
            case Advertising.Enums.Result.Fail:
                break;
            case Advertising.Enums.Result.NotReady:
                break;
        }
    }

    private void watchVideoButton_OnClick(GameObject go)
    {
        // Offers a video that resumes the same level instead of leaving it.
        if (Ads.Instance.Advertise.Controller.Video().IsReady())
            Ads.Instance.Advertise.Controller.Video().Show(VideoBullet);
    }

    private void VideoBullet(Advertising.Enums.Result result)
    {
        switch (result)
        {
            case Advertising.Enums.Result.Ok:

                RewardedVideo();
                Ads.Instance.SendEvent("ad.impression.vast",new Dictionary<string, object>{ { "ad_place", "Level_Complete_Bullet" } });
                break;
            case Advertising.Enums.Result.ConnectionError:
                break;
            case Advertising.Enums.Result.Fail:
                break;
            case Advertising.Enums.Result.NotReady:
                break;
        }
    }

    private void RewardedVideo()
    {
        GetReward();
    }

    private void GetReward()
    {
        // Resumes the finished level. Ten shots are set, play status returns to Gaming, the player
        // controller is enabled and reset, and the game UI replaces this screen. watchVideo then
        // blocks a second offer.
        GameController.instance.gamingData.setFireCount = 10;
        GameController.instance.gameStatus = GameController.GameStatus.Gaming;

        ShootingPlayerController.instance.enabled = true;
        ShootingPlayerController.instance.ResetPlayer();
        UI_GameUI.instance.Show();

        Hide();

        watchVideo = true;
    }
}
