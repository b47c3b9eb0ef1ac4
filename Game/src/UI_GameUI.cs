/*
 * Drives the in-game HUD. At start it reads the GameController singleton and chooses which panels
 * are visible from the level's mode, limit and goal. After that it refreshes the score text and
 * bar every frame from the running game score. It subscribes to the controller's wind, fire and
 * alert events, so the wind arrow, the per-shot hit text and the alert panel change as those
 * events are raised. All three booster buttons share one click handler, which asks the clicked
 * booster to spend itself before any HUD change.
 */
using UnityEngine;
using UnityEngine.UI;
using Acme.Localization.Interfaces;
using Zenject;
using DefaultNamespace;

public class UI_GameUI : Cyvotor_ComponentSingletonObject<UI_GameUI>
{
    [Header("UIs")]
    public GameObject windUI;
    public GameObject gameLevelUI;
    public GameObject bulletUI;
    public GameObject timeRaceUI;
    public GameObject killUI;
    public GameObject scoreUI;
    public GameObject battleUI;
    public GameObject scoreHUDUI;
    public GameObject alertUI;
    public Transform arrowIcon;

    [Header("UIComponent")]
    public Text windText;
    public Text scoreText;
    public Text hitScoreText;
    public Slider scoreSlider;
    public Cyvotor_TweenRuntime[] stars;

    [Header("Button")]
    public GUI_Button pauseButton;
    public GUI_Button clearWindButton;
    public GUI_Button maxZoomButton;
    public GUI_Button scoreBounsButton;

    /// <summary>
    /// Set only through the injected Initialize; Update and the event handlers read it for every
    /// localized string they show.
    /// </summary>
    private ILocalization _localization;


    public override void Awake()
    {
        // Registers this component as the singleton, so UI_GamingUIManager can reach it through
        // UI_GameUI.instance to hide it.
        SetInstance(this);
    }

    [Inject]
    private void Initialize(ILocalization localization)
    {
        _localization = localization;
    }

    private void Start()
    {
        // Without a GameController none of the panels are configured, and Update does nothing.
        if (GameController.instance == null) return;

        GameController.instance.onWindUpdate += OnWindUpdate;
        GameController.instance.onFired += OnFired;
        GameController.instance.onAlert += OnAlert;

        // The wind panel starts visible only when the level has wind, but OnWindUpdate turns it on
        // again whenever a wind update arrives.
        if (GameController.instance.haveWind)
        {
            windUI.SetActive(true);
        }
        else
        {
            windUI.SetActive(false);
        }

        pauseButton.SetNewListener(pauseButton_OnClick);

        // All three booster buttons share one handler, which finds UI_GameUI_GameBoosterUI on the
        // clicked GameObject, so each button expects that component beside it.
        clearWindButton.SetNewListener(GameBooster_OnClick);
        maxZoomButton.SetNewListener(GameBooster_OnClick);
        scoreBounsButton.SetNewListener(GameBooster_OnClick);

        // Every panel is first reset to a known state, and the mode switch below turns on only the
        // ones this level needs.
        battleUI.SetActive(false);
        gameLevelUI.SetActive(true);
        bulletUI.SetActive(false);
        timeRaceUI.SetActive(false);
        killUI.SetActive(false);
        scoreUI.SetActive(false);
        alertUI.SetActive(false);
        // maxScore is the three-star score, the full score bar in every mode.
        maxScore = GameController.instance.gameLevel.GetStarScore(3);
        switch (GameController.instance.gameLevel.gameMode)
        {
            case ShootingGameMode.Levels:
                pauseButton.gameObject.SetActive(true);
                switch (GameController.instance.gameLevel.limitType)
                {
                    case ShootingGameLimitType.Bullet:
                        // Each star marker sits along the slider at the fraction of the three-star
                        // score it needs, measured from the slider's centre. With width 400 and
                        // star scores 50, 80 and 100, the stars land at x = 0, 120 and 200, each
                        // 40 units up.
                        float width = scoreSlider.GetComponent<RectTransform>().sizeDelta.x;
                        for (int i = 0; i < stars.Length; i++)
                        {
                            float score = GameController.instance.gameLevel.GetStarScore(i + 1);
                            float ratio = score / maxScore;
                            stars[i].transform.localPosition = new Vector3(ratio * width - width * 0.5f, 40f, 0f);
                        }

                        bulletUI.SetActive(true);
                        break;
                    // A time limit only shows the timer panel, and the star markers keep their
                    // prefab positions.
                    case ShootingGameLimitType.Time:
                        timeRaceUI.SetActive(true);
                        break;
                }

                // The goal panel is chosen separately from the limit panel, so a Levels game shows
                // one of each.
                switch (GameController.instance.gameLevel.goalType)
                {
                    case ShootingGameGoalType.Score:
                        scoreUI.SetActive(true);
                        break;
                    case ShootingGameGoalType.Kill:
                        killUI.SetActive(true);
                        break;
                }
                break;
            // Battle mode shows the battle panel and hides pause, while the limit and goal panels
            // stay off from the reset above.
            case ShootingGameMode.Battle:
                battleUI.SetActive(true);
                pauseButton.gameObject.SetActive(false);
                break;
        }

        // The hit popup stays hidden until the first shot, when OnFired shows it.
        scoreHUDUI.SetActive(false);
    }

    /// <summary>
    /// Holds the three-star score set in Start; Update divides by it to get the slider fraction.
    /// </summary>
    private float maxScore;

    private void Update()
    {
        if (GameController.instance == null) return;
        float score = GameController.instance.gamingData.gameScore;
        // With a three-star score of 100 and a game score of 45, the text ends in ":45/100" after
        // the localized label, and the slider gets 45 / 100 = 0.45.
        scoreText.text = _localization.Get("GameUi.Score") + ":" + score.ToString() + "/" +
                         GameController.instance.gameLevel.GetStarScore(3);
        scoreSlider.value = score / maxScore;
    }

    private void pauseButton_OnClick(GameObject go)
    {
        UI_PauseUI.instance.Show();
    }

    private void OnWindUpdate(Vector3 dir, float inten)
    {
        // Vector3.Angle is unsigned (0 to 180), so the sign comes from dir.x. Rightward wind such
        // as (1,1,0) gives 45, which becomes -45 and turns the arrow clockwise about z, while
        // (-1,1,0) stays at 45.
        float rotation = Vector3.Angle(Vector3.up, dir);
        rotation = dir.x > 0 ? -rotation : rotation;
        arrowIcon.transform.localEulerAngles = new Vector3(0f, 0f, rotation);
        // Intensity is shown with two decimals, so 3.456 becomes "3.46".
        windText.text = _localization.Get("GameUi.Wind") + ":" + inten.ToString("0.00");
        // Every update shows the panel again and replays its tween, even after the clear-wind
        // booster has hidden it.
        windUI.SetActive(true);
        windUI.GetComponent<Cyvotor_TweenRuntime>().Play();
    }

    private void GameBooster_OnClick(GameObject go)
    {
        UI_GameUI_GameBoosterUI ui = go.GetComponent<UI_GameUI_GameBoosterUI>();
        // UseBooster returns false when the booster is spent or its effect is already on, and then
        // nothing here changes. Of the three types, only clear-wind has a HUD effect in this
        // handler.
        if (ui.UseBooster())
        {
            switch (ui.booster.type)
            {
                case ShootingGameBooster.BoosterType.ClearWind:
                    windUI.SetActive(false);
                    break;
                case ShootingGameBooster.BoosterType.MaxZoom:
                    break;
                case ShootingGameBooster.BoosterType.ScoreBouns:
                    break;
            }
        }
    }

    private void OnFired(FireData data)
    {
        // ShootCount rises on every fire event, hit or miss, while the hit and score or kill
        // counters below rise only on hits.
        Global.ShootCount++;

        switch (GameController.instance.gameLevel.goalType)
        {
            case ShootingGameGoalType.Score:
                if (!data.isMiss)
                {
                    // The ring value is both shown and added to Global.ScoreCount, so a ring-8 hit
                    // shows "X8" and adds 8. Each scoring hit also requests the GiveWind tutor at
                    // Vector3.zero.
                    hitScoreText.text = "X" + data.ring;
                    UI_TutorUI.instance.ShowTutor((int)TutorData.TutorType.GiveWind, Vector3.zero);
                    Global.HittingCount++;
                    Global.ScoreCount += data.ring;
                }
                else
                {
                    hitScoreText.text = _localization.Get("GameUi.Miss");
                }
                break;
            case ShootingGameGoalType.Kill:
                if (!data.isMiss)
                {
                    // Only the first target's organ picks the label, and arm and leg hits share
                    // the LegKill text. An organ type not listed here leaves the previous text in
                    // place.
                    switch (data.targets[0].organTargetType)
                    {
                        case ShootingOrganTargetType.Head:
                            hitScoreText.text = _localization.Get("Hunting.HeadKill");
                            break;
                        case ShootingOrganTargetType.Lung:
                            hitScoreText.text = _localization.Get("Hunting.LungKill");
                            break;
                        case ShootingOrganTargetType.Body:
                            hitScoreText.text = _localization.Get("Hunting.BodyKill");
                            break;
                        case ShootingOrganTargetType.Heart:
                            hitScoreText.text = _localization.Get("Hunting.HeartKill");
                            break;
                        case ShootingOrganTargetType.LeftArm:
                        case ShootingOrganTargetType.RightArm:
                        case ShootingOrganTargetType.LeftLeg:
                        case ShootingOrganTargetType.RightLeg:
                            hitScoreText.text = _localization.Get("Hunting.LegKill");
                            break;
                        case ShootingOrganTargetType.Neck:
                            hitScoreText.text = _localization.Get("Hunting.NeckKill");
                            break;
                    }
                    Global.HittingCount++;
                    Global.KillCount++;
                }
                else
                {
                    hitScoreText.text = _localization.Get("GameUi.Miss");
                }
                break;
        }

        // The popup is shown again and its tween replayed after every shot, whether it hit or
        // missed.
        scoreHUDUI.SetActive(true);
        scoreHUDUI.GetComponent<Cyvotor_TweenRuntime>().Play();
    }

    private void OnAlert()
    {
        // The alert panel is only switched on here; in this class it is hidden only by the reset
        // in Start.
        alertUI.SetActive(true);
    }
}
