/*
 * Drives the battle lobby. Start shows the stage and stars reached for the player's win count, and
 * the battle button starts a status machine that Update advances frame by frame. From Login the
 * status moves through Connected to MatchPlayer, where both players are created locally with
 * random names and a wait of 1 to 6 seconds is drawn. It then holds in Matched for one second and
 * passes through InitData to LoadScene, which loads gameLevel's scene. SetStatus performs each
 * entry action and stamps the time Update measures from, while cancel returns to Wait, where
 * Update does nothing.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using UnityEngine.SceneManagement;
public class UI_BattleUI : Cyvotor_ComponentSingletonObject<UI_BattleUI>
{
    public GameLevelManager levelManager;

    public UI_Battle_MatchPlayerUI matchUI;

    public GUI_Button cancelConnectButton;
    public GUI_Button battleButton;

    public BattleStageManager battleStageManager;
    public BattleStatus status;
    private float matchTime;//匹配的时间

    /// <summary>
    /// Time.time at the last status change; MatchPlayer and Matched time their waits from it.
    /// </summary>
    private float statusChangeTiemNote;
    /// <summary>
    /// Match wait in seconds, redrawn on each MatchPlayer entry.
    /// </summary>
    private float waitMatchTime = 1.0f;

    public GameLevel gameLevel;


    public Image stageImage;
    public Text starCountText;
    public Text stageName;
    public GameObject star;

    /// <summary>
    /// Star icons; Start seeds it with the scene's star as the first entry and clones more under
    /// starRoot.
    /// </summary>
    private List<GameObject> stars = new List<GameObject>();

    public Transform starRoot;
    public enum BattleStatus
    {
        Wait,//等待
        Login,//登陆
        Connected,//完成链接
        MatchPlayer,//开始匹配
        Matched,//匹配成功

        InitData,//初始化数据
        LoadScene,//加载场景
    }


    /// <summary>
    /// 设置状态
    /// </summary>
    /// <param name="setStatus"></param>
    private void SetStatus(BattleStatus setStatus)
    {
        statusChangeTiemNote = Time.time;
        switch (setStatus)
        {
            case BattleStatus.Wait:
                break;
            case BattleStatus.Login:

                break;
            case BattleStatus.Connected:

                break;
            case BattleStatus.MatchPlayer:
                matchUI.gameObject.SetActive(true);
                matchUI.Matching();
                // Random.Range with float bounds returns a value from 1 to 6 inclusive.
                waitMatchTime = Random.Range(1f, 6f);
                var mPlayer = new ShootingPlayer();
                mPlayer.SetRandomName();
                GameController.mPlayer = mPlayer;
                matchUI.SetMPlayerData(mPlayer);

                break;
            case BattleStatus.Matched:
                var oPlayer = new ShootingPlayer();
                oPlayer.SetRandomName();
                GameController.oPlayer = oPlayer;
                matchUI.SetOPlayerData(oPlayer);
                matchUI.Matched();

                break;
            case BattleStatus.InitData:
                break;
            case BattleStatus.LoadScene:
                SceneManager.LoadScene(gameLevel.loadSceneName);
                break;
        }
        // status is written last, so Update acts on the new status from the next frame on.
        status = setStatus;
    }

    private void Start()
    {
        stars.Add(star);
        cancelConnectButton.SetNewListener(cancelConnectButton_OnClick);
        battleButton.SetNewListener(BattleButton_OnClick);
        //初始比赛关卡


        int preWinCount = PlayerDataManager.inter.preWinCount;
        int winCount = PlayerDataManager.inter.winCount;
        int preStar = 0;

        // GetStage fills preStar through ref with the number of stars earned on this stage.
        var curStage = battleStageManager.GetStage(winCount, ref preStar);
        stageImage.sprite = curStage.icon;
        stageName.text = curStage.name;

        if (curStage.starCount > 0)
        {
            starCountText.gameObject.SetActive(false);
            // E.g. starCount 3 with preStar 2 colours stars 0 and 1 and grays star 2.
            for (int i = 0; i < curStage.starCount; i++)
            {
                if (i >= stars.Count)
                {
                    stars.Add(Instantiate(star, starRoot));
                }
                if (i < preStar)
                {
                    stars[i].GetComponent<GUI_Materials>().CancelGrayShader();
                }
                else
                {
                    stars[i].GetComponent<GUI_Materials>().SetGrayShader();
                }
            }
        }
        else
        {
            // A stage without star slots shows the count as text, e.g. "X4".
            starCountText.gameObject.SetActive(true);
            starCountText.text = "X" + preStar;
        }

        // Records the current win count so the next Start sees the two counts equal.
        if (preWinCount != winCount)
        {
            PlayerDataManager.inter.preWinCount = winCount;
            var preStage = battleStageManager.GetStage(preWinCount, ref preStar);
        }
    }

    private void Update()
    {
        // Each frame advances at most one status, so going from Login to MatchPlayer takes two
        // frames.
        switch (status)
        {
            case BattleStatus.Wait:
                break;
            case BattleStatus.Login:
                SetStatus(BattleStatus.Connected);
                matchUI.gameObject.SetActive(true);
                break;
            case BattleStatus.Connected:
                SetStatus(BattleStatus.MatchPlayer);
                break;
            case BattleStatus.MatchPlayer:
                // E.g. with waitMatchTime 3.4 the shown time counts 0 to 3, and Matched is entered
                // once 3.4 seconds have passed.
                matchTime = Time.time - statusChangeTiemNote;
                if (Time.time - statusChangeTiemNote >= waitMatchTime)
                {
                    SetStatus(BattleStatus.Matched);
                }
                matchUI.SetMatchTime((int)matchTime);
                break;
            case BattleStatus.Matched:
                // Matched is held for one second so both names stay visible before loading.
                if (Time.time - statusChangeTiemNote >= 1.0f)
                {
                    SetStatus(BattleStatus.InitData);
                }
                break;
            case BattleStatus.InitData:
                SetStatus(BattleStatus.LoadScene);
                break;
            case BattleStatus.LoadScene:
                break;
        }
    }

    private void BattleButton_OnClick(GameObject go)
    {
        Debug.Log("-----BattleButton_OnClick");
        // Without reachability, only a log line is written and the status stays unchanged.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            Debug.Log("The network is not available,Please check your network settings！");
        }
        else
        {
            // Sets the battle flag and the level GameController will use before matchmaking
            // starts.
            DefaultNamespace.Global.IsButtle = true;
            GameController.gameLevelPrefab = gameLevel;
            SetStatus(BattleStatus.Login);
			Ads.Instance.SendEvent ("Tournament.play", new Dictionary<string, object> ());
        }
    }

    private void LevelIcon_OnClick(GameObject go)
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            Debug.Log("The network is not available,Please check your network settings！");
        }
        else
        {
            SetStatus(BattleStatus.Login);
        }
    }

    /// <summary>
    /// 取消匹配按钮事件
    /// </summary>
    /// <param name="go"></param>
    private void cancelConnectButton_OnClick(GameObject go)
    {
        // Update idles in Wait, so matchmaking stops advancing.
        SetStatus(BattleStatus.Wait);
    }

    public override void Hide()
    {
        base.Hide();
        matchUI.gameObject.SetActive(false);
    }
}
