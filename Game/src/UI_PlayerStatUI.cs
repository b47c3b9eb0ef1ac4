/*
 * Fills the player statistics panel once in Start, from Global counters and PlayerDataManager's
 * level data, and keeps the player name in sync as it is typed. The back button turns the listed
 * panels back on, switches the tab group to the battle tab and closes this panel.
 */
using System.Collections.Generic;
using DefaultNamespace;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UI_PlayerStatUI : Cyvotor_ComponentSingletonObject<UI_PlayerStatUI>
{

    [SerializeField] private GUI_Button _backButton;
    [SerializeField] private GameObject[] _panelObjects;

    [SerializeField] private InputField _inputFields;
    private Text _nickNameText;
    [SerializeField] private Text _nickPlaceholder;

    [SerializeField] private Text levelText;
    [SerializeField] private Text expText;
    [SerializeField] private Slider expScrollbar;

    [Header("Статистика")] 
    [SerializeField] private Text _accuracyFire;
    [SerializeField] private Text _rateFire;
    [SerializeField] private Text _bullets;
    [SerializeField] private Text _murders;
    [SerializeField] private Text _medals;
    [SerializeField] private Text _countScore;

    private UI_ButtonTabGroup _uiButtonTabGroup;
    void Start()
    {
        _uiButtonTabGroup = FindObjectOfType<UI_ButtonTabGroup>();

        _backButton.SetNewListener(OnBackClick);

        // Each edit saves the name to Global and updates the top bar at once.
        _inputFields.onValueChanged.AddListener(OnChangePlayerName);
        _nickNameText = _inputFields.textComponent;
        _nickPlaceholder.text = Global.PlayerName;

        int[] playerLevelData = PlayerDataManager.inter.playerLevelData;
        levelText.text = (playerLevelData[0] + 1).ToString();
        expText.text = playerLevelData[1] + "/" + playerLevelData[2];
        // The same fraction as the top bar: 30 of 120 experience fills 0.25.
        expScrollbar.value = (playerLevelData[1] * 1.0f) / playerLevelData[2];

        _accuracyFire.text = Global.AccuracyShoot + "%";
        
        //Скорость стрельбы
        float aimingTimePerShot = Global.ShootCount > 0 ? Global.AimingTime / Global.ShootCount : 0f;
        // AimingTime is the aiming total that UI_RedDotUI adds up, so this shows average aiming
        // seconds per shot. 12 s over 4 shots shows 3.0, and with no shots it shows 0.0.
        _rateFire.text = $"{aimingTimePerShot:F1}";

        _bullets.text = Global.ShootCount.ToString();
        _murders.text = Global.KillCount.ToString();
        _countScore.text = Global.ScoreCount.ToString();
        _medals.text = Global.MedalsCount.ToString();
    }

    private void OnChangePlayerName(string value)
    {
        Global.PlayerName = value;
        UI_MainTopUI.instance.SetNamePlayer(value);
        _nickNameText.text = value;
    }

    private void OnBackClick(GameObject go)
    {
        for (int i = 0; i < _panelObjects.Length; i++)
        {
            _panelObjects[i].SetActive(true);
        }

        _uiButtonTabGroup = FindObjectOfType<UI_ButtonTabGroup>();
        _uiButtonTabGroup.ShowUI(UI_ButtonTab.UIType.Battle);
        // Deactivating its own GameObject closes this panel after the battle tab is shown.
        gameObject.SetActive(false);
        
        Dictionary<string, object> custom = new Dictionary<string, object>();
        custom.Add("Back",string.Empty);
        Ads.Instance.SendEvent("Player",custom);
    }
}
