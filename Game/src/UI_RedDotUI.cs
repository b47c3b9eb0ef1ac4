/*
 * Draws the aiming overlay of the player's weapon and records aiming time for the statistics.
 * Start takes the ShootingPlayerController from a parent and subscribes to its status and reset
 * events, which show the overlay only while a non-AI player aims. Each Update sizes the red dot
 * from the controller, writes the hint text for the current goal type, and adds frame time to
 * Global.AimingTaimer while aiming. When the bullet flies, it moves that timer into
 * Global.AimingTime, which UI_PlayerStatUI divides by the number of shots.
 */
using UnityEngine;
using UnityEngine.UI;
using Acme.Localization.Interfaces;
using Zenject;

public class UI_RedDotUI : MonoBehaviour
{
    public GameObject ui;
    public Image slider;
    public Text targetNameText;

    public RectTransform redDot;

    //Оружие игрока
    private ShootingPlayerController playerController;

    private RectTransform m_rect;
    private Vector2 screenSize;

    private ILocalization _localization;
    [Inject]
    void Initialize(ILocalization localization)
    {
        _localization = localization;
    }
    void Start()
    {
        m_rect = GetComponent<RectTransform>();
        // Expects to sit under a ShootingPlayerController. The events it subscribes to drive the
        // overlay's visibility.
        playerController = GetComponentInParent<ShootingPlayerController>();

        playerController.onPlayerGamingStatusChange += OnPlayerGamingStatusChange;
        playerController.onResetPlayer += OnPlayerReset;
        ui.SetActive(false);
    }

    void Update()
    {
        // Nothing happens while no controller is set.
        if (playerController == null)
        {
            return;
        }

        if (slider.gameObject.activeSelf)
        {
            slider.fillAmount = playerController.getAimValue;
            // The dot scales with this rect: an 800 by 600 rect with uSize and vSize of 0.05 gives
            // a 40 by 30 dot.
            screenSize = new Vector2(m_rect.rect.width, m_rect.rect.height);
            redDot.sizeDelta = new Vector2(screenSize.x * playerController.redDot.uSize, screenSize.y * playerController.redDot.vSize);
        }

        if (playerController.gamingStatus == ShootingPlayerController.PlayerGamingStatus.Aim && GameController.instance != null)
        {
            // Marks aiming time as pending so the bullet-flight step below adds it exactly once.
            DefaultNamespace.Global.IsWriteAimingData = true;
            // The timer adds up every aiming frame until the shot adds it to the total.
            DefaultNamespace.Global.AimingTaimer += Time.deltaTime;
            switch (GameController.instance.gameLevel.goalType)
            {
                case ShootingGameGoalType.Score:
                    // Score goal: shows the ring the shot would hit with a localized suffix. The
                    // text is blank for ring 0, when tips are off, or in battle mode, which clears
                    // it after the other branches.
                    if (playerController.fireData != null)
                    {
                        if (playerController.fireData.ring > 0)
                        {
                            if (!DefaultNamespace.Global.IsTipsOff)
                            {
                                targetNameText.text = playerController.fireData.ring + _localization.Get("GameUi.Point");
                            }
                            else
                            {
                                targetNameText.text = string.Empty;
                            }
                        }
                        else
                        {
                            targetNameText.text = string.Empty;
                        }

                        if (GameController.instance.gameLevel.gameMode == ShootingGameMode.Battle)
                        {
                            targetNameText.text = string.Empty;
                        }
                    }
                    break;

                case ShootingGameGoalType.Kill:
                    if (playerController.fireData != null)
                    {
                        // Kill goal: names the first target in the line of fire, unless tips are
                        // off or no target is there.
                        if (playerController.fireData.targets.Count > 0)
                        {
                            if (!DefaultNamespace.Global.IsTipsOff)
                            {
                                ShootingTarget target = playerController.fireData.targets[0];
                                targetNameText.text = target.name;
                            }
                            else
                            {
                                targetNameText.text = string.Empty;
                            }
                        }
                        else
                        {
                            targetNameText.text = string.Empty;
                        }
                    }
                    break;
            }
        }
        else
        {
            // Outside aiming, or without a GameController, the hint is blank.
            targetNameText.text = string.Empty;

        }

        if (playerController.gamingStatus == ShootingPlayerController.PlayerGamingStatus.BulletFly
            && GameController.instance != null
            && DefaultNamespace.Global.IsWriteAimingData == true)
        {
            // The flag makes this run once per shot: the pending time is added to the total, and
            // the timer and flag are cleared. For example, 1.5 s of aiming adds 1.5 to AimingTime.
            DefaultNamespace.Global.AimingTime += DefaultNamespace.Global.AimingTaimer;
            DefaultNamespace.Global.AimingTaimer = 0;
            DefaultNamespace.Global.IsWriteAimingData = false;
        }
    }

    private void OnPlayerGamingStatusChange(ShootingPlayerController.PlayerGamingStatus changeStatus)
    {
        // AI-controlled aiming never shows the overlay, and any status other than Aim hides it.
        if (changeStatus == ShootingPlayerController.PlayerGamingStatus.Aim)
        {
            if (playerController.isAIControl == false)
            {
                ui.SetActive(true);
            }
        }
        else
        {
            ui.SetActive(false);
        }
    }

    private void OnPlayerReset()
    {
        // A reset hides the overlay until the next aim.
        ui.SetActive(false);
    }
}
