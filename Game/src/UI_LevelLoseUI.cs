/*
 * Drives the lose screen. Start wires the buttons and hides the screen. Show plays the lose sound,
 * chooses between a continue-by-video offer and the game-over panel, and runs tutorial step 5. The
 * main and restart buttons forward to UI_LevelCompleteUI's handlers, so that singleton must exist
 * in the scene. A watched video resumes the level with one shot fewer and sets watchVideo, which
 * stops any further offer.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class UI_LevelLoseUI : Cyvotor_ComponentSingletonObject<UI_LevelLoseUI>
{
    public GameObject watchVideoUI;
    public GameObject gameOverUI;
    public GUI_Button mainButton;
    public GUI_Button restartButton;
    public GUI_Button watchVideoButton;
    public Cyvotor_AudioSetting loseAudio;

    /// <summary>
    /// Once true, it stays true for the life of this component, so the continue offer is given at
    /// most once. Kill goals set it on every Show.
    /// </summary>
    private bool watchVideo = false;

    private void Start()
    {
        mainButton.SetNewListener(mainButton_OnClick);
        restartButton.SetNewListener(restartButton_OnClick);
        watchVideoButton.SetNewListener(watchVideoButton_OnClick);
        Hide();
    }

    public override void Show()
    {
        base.Show();

        Cyvotor_AudioManager.inter.Play(loseAudio);

        // Kill goals never offer the continue video.
        if (GameController.instance.gameLevel.goalType == ShootingGameGoalType.Kill)
        {
            watchVideo = true;
        }

        if (watchVideo == false)
        {
            //если нет к интернету или нечего показать, то не показываем кнопку возможности смотреть видео
            if (Ads.Instance.Advertise.Controller.Video().IsReady() == false)
            {
                // gameOverUI is not set on this path and keeps its previous state.
                watchVideoUI.SetActive(false);
            }
            else
            {
                watchVideoUI.SetActive(true);
                gameOverUI.SetActive(false);
            }
        }
        else
        {
            watchVideoUI.SetActive(false);
            gameOverUI.SetActive(true);
        }
        // While tutorial 5 is unfinished, the main button is hidden so the player follows the
        // tutorial.
        if (!UI_TutorUI.instance.IsTutorDone(5))
        {
            mainButton.gameObject.SetActive(false);
            UI_TutorUI.instance.ShowTutor(5, Vector3.zero);
        }
    }

    private void mainButton_OnClick(GameObject go)
    {
        UI_LevelCompleteUI.instance.mainButton_OnClick(go);
    }

    private void restartButton_OnClick(GameObject go)
    {
        UI_LevelCompleteUI.instance.restartButton_OnClick(go);
    }

    private void watchVideoButton_OnClick(GameObject go)
    {
        // Offline taps open the no-internet window. Online taps with no ready video do nothing.
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            if (Ads.Instance.Advertise.Controller.Video().IsReady())
                Ads.Instance.Advertise.Controller.Video().Show(VideoBullet);
        }
        else
        {
            UI_NoInternetUI.instance.Show();
        }
    }

    private void VideoBullet(Advertising.Enums.Result result)
    {
        switch (result)
        {
            case Advertising.Enums.Result.Ok:
                RewardedVideo();
                Ads.Instance.SendEvent("ad.impression.vast",new Dictionary<string, object>{ { "ad_place", "Level_Lose_Bullet" } });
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
        // fireCount is lowered by one here, whereas the win screen sets setFireCount to 10. The
        // rest matches the win screen's resume: Gaming status, an enabled and reset player, the
        // game UI shown and this screen hidden.
        GameController.instance.gamingData.fireCount--;
        GameController.instance.gameStatus = GameController.GameStatus.Gaming;

        ShootingPlayerController.instance.enabled = true;
        ShootingPlayerController.instance.ResetPlayer();
        UI_GameUI.instance.Show();

        Hide();

        watchVideo = true;
        Ads.Instance.SendEvent("bullet.video",new Dictionary<string, object>{});
    }
}
