/*
 * Runs one level of the shooting game as a status machine that moves from Wait to Gaming to
 * LevelComplete or LevelLose. Awake clones and injects the player controller and builds GamingData
 * from the chosen level, and Start checks what Kill goals need in the scene and sets up the two
 * battle players. Update ends a level on a bullet or time limit, or once fleeing enemies are gone.
 * The public Fired, NextRound and KillTarget methods feed in hits, turns and kills. SetStatus is
 * the only place that changes gameStatus, and it also pays rewards and raises onGameStatusChange.
 */
using System;
using Advertising.Enums;
using DefaultNamespace;
using Zenject;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;

public class GameController : Cyvotor_ComponentSingletonObject<GameController>
{

    public delegate void OnWindUpdate(Vector3 dir, float intensity);

    public delegate void OnGameStatusChange(GameStatus changeStatus);

    public delegate void OnFired(FireData data);

    public delegate void OnBattleRoundUpdate(int round);

    public delegate void OnPlayerChange(ShootingPlayer changePlayer);

    public delegate void OnAlert();

    /// <summary>
    /// Each of these callbacks is null-checked before it is invoked, so it is fine for any of them
    /// to have no subscriber.
    /// </summary>
    public OnWindUpdate onWindUpdate;
    public OnGameStatusChange onGameStatusChange;
    public OnFired onFired;
    public OnBattleRoundUpdate onBattleRoundUpdate;
    public OnPlayerChange onPlayerChange;
    public OnAlert onAlert;

    /// <summary>
    /// Time.time when Fired moved a Kill level into Alert; Update measures _timeToDearRuning from
    /// this moment.
    /// </summary>
    private float alertTime;

    /// <summary>
    /// Zenject container used in Awake to inject the cloned player, because a plain Instantiate
    /// does not run Zenject injection.
    /// </summary>
    [Inject] private DiContainer _diContainer;

    /// <summary>
    /// Wait lasts one frame, because the first Update always switches to Gaming. LevelComplete and
    /// LevelLose are final, and Update does nothing in them.
    /// </summary>
    public enum GameStatus
    {
        Wait,
        Gaming,
        LevelComplete,
        LevelLose
    }

    /// <summary>
    /// Kill levels go one way through these states: Hunting until the first hit, then Alert for
    /// _timeToDearRuning seconds, then Run until the enemies are gone.
    /// </summary>
    public enum KillGameStatus
    {
        Hunting,
        Alert,
        Run
    }

    /// <summary>
    /// Seconds between the enemies being alerted and them starting to run, 15 by default.
    /// </summary>
    [SerializeField] private float _timeToDearRuning = 15f;

    /// <summary>
    /// Battle players live in static fields, so they outlive a scene reload. Start creates each one
    /// only when its field is null.
    /// </summary>
    public static ShootingPlayer mPlayer;
    public static ShootingPlayer oPlayer;

    public GameStatus gameStatus;

    /// <summary>
    /// Starts as Hunting, the first enum value, and only Fired and Update change it.
    /// </summary>
    private KillGameStatus killGameStatus;

    //Game data
    private GamingData m_gamingData;

    public GamingData gamingData
    {
        get { return m_gamingData; }
    }

    public GameLevel gameLevel;
    public ShootingPlayerController playerController;
    /// <summary>
    /// When set, this static level replaces the level assigned in the inspector during Awake.
    /// </summary>
    public static GameLevel gameLevelPrefab;
    public static ShootingGun gunPrefab;
    public static ShootingBullet bulletPrefab;
    public static ShootingRedDot redDotPrefab;
    //Wind
    private ShootingWind _gameWind;

    /// <summary>
    /// True only when the level allows wind and a wind is currently rolled; a clear-wind player or
    /// ClearWind sets the wind to null.
    /// </summary>
    public bool haveWind
    {
        get
        {
            if (gameLevel.haveWind && _gameWind != null)
            {
                return true;
            }

            return false;
        }
    }

    public ShootingWind gameWind
    {
        get { return _gameWind; }
        set { _gameWind = value; }
    }

    private ShootingTargetSetting m_targetSetting;

    public ShootingTargetSetting targetSetting
    {
        get { return m_targetSetting; }
    }

    public override void Awake()
    {
        SetInstance(this);

        if (playerController != null)
        {
            // The serialized controller works as a template: the clone replaces the field, so
            // every later use of playerController refers to the live copy.
            var instancePlayer = Instantiate(playerController.gameObject);
            _diContainer.InjectGameObject(instancePlayer);
            instancePlayer.transform.position = transform.position;
            playerController = instancePlayer.GetComponent<ShootingPlayerController>();
            // Each shot raises fireCount through OnFire, and the Bullet limit in Update relies on
            // that count.
            playerController.onFire += OnFire;
        }

        if (gameLevelPrefab != null)
        {
            gameLevel = gameLevelPrefab;
        }

        // With no level, m_gamingData stays unset and LoadData is skipped.
        if (gameLevel == null)
        {
            return;
        }

        m_gamingData = new GamingData(gameLevel);
        gameLevel.LoadData();
    }

    void Start()
    {
        switch (gameLevel.goalType)
        {
            case ShootingGameGoalType.Score:
                if (gameLevel.targetSetting != null)
                {
                    GameObject go = Instantiate(gameLevel.targetSetting.gameObject);
                    // The target setting is placed halfway down the range. For example, a
                    // targetDistance of 50 puts it at z = 25.
                    go.transform.position = new Vector3(0, 0, gameLevel.targetDistance * 0.5f);
                    m_targetSetting = go.GetComponent<ShootingTargetSetting>();
                }

                break;
            case ShootingGameGoalType.Kill:
                // Kill goals need a baked NavMesh, meaning non-empty triangulation, and at least
                // one ShootingCharactersArea. If either is missing, the object is deactivated,
                // which stops its Update.
                if (NavMesh.CalculateTriangulation().vertices.Length == 0)
                {
                    Debug.LogError("No NavMesh!Unable to play!");
                    gameObject.SetActive(false);
                    return;
                }
                else if (ShootingCharactersArea.areasCount <= 0)
                {
                    Debug.LogError("No ShootingCharactersArea!Unable to play!");
                    gameObject.SetActive(false);
                    return;
                }

                break;
        }

        switch (gameLevel.gameMode)
        {
            case ShootingGameMode.Levels:
                break;
            case ShootingGameMode.Battle:
                if (mPlayer == null)
                {
                    mPlayer = new ShootingPlayer();
                }

                if (oPlayer == null)
                {
                    oPlayer = new ShootingPlayer();
                    oPlayer.SetRandomName();
                }
              

                // When currentPlayer is still null, this call makes mPlayer the first shooter.
                ChangeBattlePlayer();
                break;
            case ShootingGameMode.Free:
                break;
        }
    }

    // Update is called once per frame
    void Update()
    {
        switch (gameStatus)
        {
            case GameStatus.Wait:
                // The first frame starts the round, which records the start time, and rolls the
                // first wind.
                SetStatus(GameStatus.Gaming);
                UpdateWind();
                break;
            case GameStatus.Gaming:
                //Limit
                switch (gameLevel.gameMode)
                {
                    case ShootingGameMode.Levels:
                        bool limitComplete = false;
                        switch (gameLevel.limitType)
                        {
                            case ShootingGameLimitType.Bullet:
                                // The level does not end the moment the limit is reached; it waits
                                // until the player is back in Wait. With a limit of 10, the 10th
                                // shot finishes its flight before the result is decided.
                                if (gamingData.fireCount >= gameLevel.bulletLimit &&
                                    playerController.gamingStatus == ShootingPlayerController.PlayerGamingStatus.Wait)
                                {
                                    limitComplete = true;
                                }

                                break;
                            case ShootingGameLimitType.Time:
                                // The elapsed time is refreshed every frame before gameTimeLeft is
                                // tested, and the level ends only while the player is in control.
                                gamingData.gameTimeFloat = Time.time - gamingData.gamingStartTime;
                                if (gamingData.gameTimeLeft <= 0 && playerController.isPlayerControlStatus)
                                {
                                    limitComplete = true;
                                }

                                break;
                        }

                        if (limitComplete)
                        {
                            // Input is disabled before the status change, so LevelComplete or
                            // LevelLose handlers run with no shooting possible.
                            playerController.enabled = false;
                            if (gamingData.meetMinGoal)
                            {
                                //Gaming over..Got needed score.Complete
                                SetStatus(GameStatus.LevelComplete);
                            }
                            else
                            {
                                //Gaming over Not got needed score.Over
                                SetStatus(GameStatus.LevelLose);
                            }

                            playerController.ResetPlayer();
                        }

                        break;
                    case ShootingGameMode.Battle:

                        break;
                    case ShootingGameMode.Free:

                        break;
                }

                //Goal
                switch (gameLevel.goalType)
                {
                    case ShootingGameGoalType.Score:
                        break;
                    case ShootingGameGoalType.Kill:
                        switch (killGameStatus)
                        {
                            case KillGameStatus.Alert:
                                // For example, an alert at t = 30 with the default 15 makes the
                                // enemies run at the first frame with t >= 45. After that, Run is
                                // checked from the next frame.
                                if (Time.time - alertTime >= _timeToDearRuning)
                                {
                                    gamingData.EnemyRun();
                                    killGameStatus = KillGameStatus.Run;
                                }
                                break;
                            case KillGameStatus.Run:
                                // When the enemies have run out, the result depends on meetMinGoal
                                // and not on kills alone.
                                if (gamingData.enemyRunOut)
                                {
                                    playerController.enabled = false;
                                    if (gamingData.meetMinGoal)
                                    {
                                        //Gaming over..Got needed score.Complete
                                        SetStatus(GameStatus.LevelComplete);
                                    }
                                    else
                                    {
                                        //Gaming over Not got needed score.Over
                                        SetStatus(GameStatus.LevelLose);
                                    }

                                    playerController.ResetPlayer();
                                }
                                break;
                        }


                        break;
                }

                break;
        }
    }

    /// <summary>
    /// The side effects for the new status run while gameStatus still holds the old value. Only
    /// after that is the new value stored and subscribers notified. LevelLose and Wait take the
    /// default branch and cause no side effects.
    /// </summary>
    private void SetStatus(GameStatus setStatus)
    {
        switch (setStatus)
        {
            case GameStatus.Gaming:
                // The start time is reset each time Gaming begins, which the Time limit uses. The
                // banner is requested only when some network is reachable.
                gamingData.gamingStartTime = Time.time;
                
                if (Application.internetReachability != NetworkReachability.NotReachable)
                {
                    Ads.Instance.Advertise.Controller.Banner().Show(BannerPosition.HorizontalBottomCenter, 0);
                }
               
                
                break;
            case GameStatus.LevelComplete:
                playerController.ResetPlayer();
                Ads.Instance.Advertise.Controller.Banner().Hide();
                
                
                switch (gameLevel.gameMode)
                {
                    case ShootingGameMode.Levels:
                        // Kill goals rank stars by kill count instead of score. Thresholds are
                        // tested from 3 down to 1, so a score below the 1-star mark leaves
                        // starLevel as it was.
                        int score = gamingData.gameScore;
                        switch (gameLevel.goalType)
                        {
                            case ShootingGameGoalType.Score:
                                score = gamingData.gameScore;
                                break;
                            case ShootingGameGoalType.Kill:
                                score = gamingData.curKillCout;
                                break;
                        }

                        if (score >= gameLevel.GetStarScore(3))
                            {
                                gamingData.starLevel = 3;
                            }
                            else if (score >= gameLevel.GetStarScore(2))
                            {
                                gamingData.starLevel = 2;
                            }
                            else if (score >= gameLevel.GetStarScore(1))
                            {
                                gamingData.starLevel = 1;
                            }

                            // Only stars above the level's saved starCount pay out, 100 each:
                            // going from 1 to 3 stars gives 200 coins and 200 experience.
                            int rewardCoin = Mathf.Max(0, gamingData.starLevel - gameLevel.starCount) * 100;
                            int rewardExp = Mathf.Max(0, gamingData.starLevel - gameLevel.starCount) * 100;

                            if (rewardCoin > 0)
                            {
                                // MedalsCount goes up once per completion that raised the saved
                                // stars, however many stars were added.
                                Global.MedalsCount++;
                            }

                            gamingData.rewardCoin = rewardCoin;
                            gamingData.rewardExp = rewardExp;
                            // Stars are saved and the next level is unlocked on every Levels
                            // completion, whatever starLevel ended up being.
                            gameLevel.SetStar(gamingData.starLevel);
                            gameLevel.UnlockNextLevel();
                            
                        
                        break;
                    case ShootingGameMode.Battle:
                        // A tied match sets isWin on both players, so a tie counts as a win here.
                        if (mPlayer.isWin)
                        {
                            
                            PlayerDataManager.inter.winCount++;
                            gamingData.rewardCoin = 300;
                            gamingData.rewardExp = 300;


                           
                            
                        }
                        else
                        {
                            PlayerDataManager.inter.winCount -= 1;
                        }

                        break;
                }

                // Rewards are added in both modes. A Battle loss adds whatever rewardCoin and
                // rewardExp GamingData already holds.
                PlayerDataManager.inter.gold += gamingData.rewardCoin;
                PlayerDataManager.inter.exp += gamingData.rewardExp;

                // In Battle mode, Fired does not add to gameScore, so the best score is recorded
                // from whatever gameScore already holds.
                gamingData.isNewBestScore = gameLevel.SetBestScore(gamingData.gameScore);
                break;
            default:
                break;
        }

        gameStatus = setStatus;
        if (onGameStatusChange != null)
        {
            onGameStatusChange(setStatus);
        }

        Debug.Log("Current game status:" + setStatus);
    }

    /// <summary>
    /// Called once per turn. In Levels mode, it ends the level when the goal is met and otherwise
    /// rolls new wind. In Battle mode, each call switches the shooter, and once setFireCount has
    /// reached 11, the next call settles the current round instead of counting.
    /// </summary>
    public void NextRound()
    {
        switch (gameLevel.gameMode)
        {
            case ShootingGameMode.Levels:
                switch (gameLevel.goalType)
                {
                    case ShootingGameGoalType.Score:
                        if (gamingData.goalSuccess)
                        {
                            SetStatus(GameStatus.LevelComplete);
                            playerController.enabled = false;
                        }

                        break;
                    case ShootingGameGoalType.Kill:
                        if (gamingData.goalSuccess)
                        {
                            SetStatus(GameStatus.LevelComplete);
                            playerController.enabled = false;
                        }

                        break;
                }

                // No new wind is rolled after completion, so onWindUpdate does not fire once the
                // level is over.
                if (gameStatus != GameStatus.LevelComplete)
                {
                    UpdateWind();
                }

                // roundCount is raised even on the completing call.
                gamingData.roundCount++;
                break;
            case ShootingGameMode.Battle:
                UpdateWind();
                // The shooter is switched before settlement, even on the call that ends the match.
                ChangeBattlePlayer();
                if (gamingData.setFireCount >= 11)
                {
                    gamingData.setFireCount = 0;
                    int mScore = mPlayer.GetRoundData(gamingData.roundCount).score;
                    int oScore = oPlayer.GetRoundData(gamingData.roundCount).score;
                    if (mScore > oScore)
                    {
                        mPlayer.SetRoundWin(gamingData.roundCount);
                    }
                    else if (mScore < oScore)
                    {
                        oPlayer.SetRoundWin(gamingData.roundCount);
                    }
                    else
                    {
                        // Tied round scores give the round to both players.
                        mPlayer.SetRoundWin(gamingData.roundCount);
                        oPlayer.SetRoundWin(gamingData.roundCount);
                    }


                    // The match ends after the third round is settled (roundCount 2) or earlier
                    // once HavePlayerWin finds the result fixed.
                    if (gamingData.roundCount >= 2 || HavePlayerWin())
                    {
                        SetPlayerWin();
                        SetStatus(GameStatus.LevelComplete);
                        playerController.enabled = false;
                    }

                    // Subscribers get the index of the round just settled, because the increment
                    // comes afterwards.
                    if (onBattleRoundUpdate != null)
                    {
                        onBattleRoundUpdate(gamingData.roundCount);
                    }

                    // roundCount stops at 2, so round indices stay within the 0 to 2 slots read by
                    // the win counters.
                    if (gamingData.roundCount < 2)
                    {
                        
                        gamingData.roundCount++;

                        
                    }
                }
                else
                {
                    gamingData.setFireCount++;
                }

                break;
        }
    }

    /// <summary>
    /// Checks whether the trailing player can no longer catch up, since 2 - roundCount rounds are
    /// still to play. Example: with roundCount 1, mWin 2 and oWin 0, the check 0 + 1 &lt; 2 is
    /// true, so the match ends early.
    /// </summary>
    private bool HavePlayerWin()
    {
        int mWin = 0;
        int oWin = 0;
        for (int i = 0; i < 3; i++)
        {
            if (mPlayer.GetRoundWin(i)) mWin++;
            if (oPlayer.GetRoundWin(i)) oWin++;
        }

        if (mWin + (2 - gamingData.roundCount) < oWin) return true;
        if (oWin + (2 - gamingData.roundCount) < mWin) return true;
        return false;
    }

    /// <summary>
    /// Counts round wins over all three slots. The player with more wins gets isWin, and equal
    /// counts mark both players as winners.
    /// </summary>
    private void SetPlayerWin()
    {
        int mWin = 0;
        int oWin = 0;
        for (int i = 0; i < 3; i++)
        {
            if (mPlayer.GetRoundWin(i)) mWin++;
            if (oPlayer.GetRoundWin(i)) oWin++;
        }

        if (mWin > oWin) mPlayer.isWin = true;
        if (mWin < oWin) oPlayer.isWin = true;
        if (mWin == oWin)
        {
            mPlayer.isWin = true;
            oPlayer.isWin = true;
        }
    }

    /// <summary>
    /// The shooter alternates on each call. When it becomes the opponent's turn, CPU aiming starts
    /// through the ShootingPlayerController singleton instead of the playerController field.
    /// </summary>
    public void ChangeBattlePlayer()
    {
        if (gamingData.currentPlayer == null)
        {
            gamingData.currentPlayer = mPlayer;
        }
        else
        {
            gamingData.currentPlayer = gamingData.currentPlayer == mPlayer ? oPlayer : mPlayer;
        }

        if (gamingData.currentPlayer == oPlayer)
        {
            //use cpu aim
            ShootingPlayerController.instance.AIAim();
        }

        if (onPlayerChange != null)
        {
            onPlayerChange(gamingData.currentPlayer);
        }
    }

    /// <summary>
    /// Does nothing on levels without wind. A clear-wind player removes the wind without raising
    /// onWindUpdate.
    /// </summary>
    public void UpdateWind()
    {
        if (!gameLevel.haveWind) return;
        if (playerController.useClearWind)
        {
            _gameWind = null;
            return;
        }

        _gameWind = new ShootingWind();
        // The direction is random within the screen-aligned XY plane, never along z, and is
        // normalized so intensity alone sets the strength.
        _gameWind.direction = new Vector3(
                UnityEngine.Random.Range(-1.0f, 1.0f),
                UnityEngine.Random.Range(-1.0f, 1.0f),
                0)
            .normalized;
        // The intensity is drawn between the level's min and max wind intensity.
        _gameWind.intensity = UnityEngine.Random.Range(gameLevel.minWindIntensity, gameLevel.maxWindIntensity);
        if (onWindUpdate != null)
        {
            onWindUpdate(_gameWind.direction, _gameWind.intensity);
        }
    }

    /// <summary>
    /// The wind is removed without raising onWindUpdate.
    /// </summary>
    public void ClearWind()
    {
        _gameWind = null;
    }

    /// <summary>
    /// Subscribed in Awake to the cloned controller's onFire event.
    /// </summary>
    private void OnFire(FireData fireData)
    {
        m_gamingData.fireCount++;
    }

    /// <summary>
    /// Adds a hit's ring to the score for the current mode. On Kill goals, the first call alerts
    /// the enemies and starts the run timer. onFired is raised last, after the scores are updated.
    /// </summary>
    public void Fired(FireData data)
    {
        switch (gameLevel.gameMode)
        {
            case ShootingGameMode.Levels:
                m_gamingData.gameScore += data.ring;
                break;
            case ShootingGameMode.Battle:
                gamingData.currentPlayer.SetRoundScore(gamingData.roundCount, data.ring);
                break;
        }

        switch (gameLevel.goalType)
        {
            case ShootingGameGoalType.Score:
                break;
            case ShootingGameGoalType.Kill:
                // Only the first hit leaves Hunting, so EnemyAlert and onAlert happen at most once
                // per level.
                if (killGameStatus == KillGameStatus.Hunting)
                {
                    gamingData.EnemyAlert();
                    alertTime = Time.time;
                    killGameStatus = KillGameStatus.Alert;
                    if (onAlert != null)
                    {
                        onAlert();
                    }
                }

                break;
        }

        if (onFired != null)
        {
            onFired(data);
        }
    }

    public void KillTarget(ShootingCharacters characters, ShootingOrganTargetType organTargetType)
    {
        gamingData.AddKillTarget(characters, organTargetType);
    }
}
