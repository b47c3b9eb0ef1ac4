/*
 * Settings window where pairs of left and right arrows toggle sound, music and tips and step
 * through languages. Both arrows of a toggle call the same handler, since each of those settings
 * has only two states. The state lives in static flags on Cyvotor_AudioManager and Global; the
 * window reads them in Start, and after each change it rewrites the matching label from
 * localization keys. Start hides the window first, so it stays hidden until something else shows
 * it.
 */
using Acme.Localization.Interfaces;
using DefaultNamespace;
using Plugins.Extensions.Acme.Localization.Controllers;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

public class UI_GameSettingUI : Cyvotor_ComponentSingletonObject<UI_GameSettingUI>
{
    public GUI_Button closeButton;
    public Toggle soundToggle;
    public Toggle musicToggle;
    
    
    [Header("Звук")]
    [SerializeField] private Button _soundLeft;
    [SerializeField] private Button _soundRight;
    [SerializeField] private Text _textSound;
    
    [Header("Музыка")]
    [SerializeField] private Button _musicLeft;
    [SerializeField] private Button _musicRight;
    [SerializeField] private Text _textMusic;
    
    [Header("Язык")]
    [SerializeField] private Button _languageLeft;
    [SerializeField] private Button _languageRight;
    [SerializeField] private Text _textLanguage;

    [Header("Подсказки")] 
    [SerializeField] private Button _tipsLeft;
    [SerializeField] private Button _tipsRight;
    [SerializeField] private Text _textTips;
    private ILocalization _localization;
    
    private LanguageDetector _languageDetector;

    [Inject]
    private void Initialize(ILocalization localization,
        LanguageDetector languageDetector)
    {
        _localization = localization;
        _languageDetector = languageDetector;
    }

    private void Start()
    {
        Hide();
        closeButton.SetNewListener(closeButton_OnClick);
        _soundLeft.onClick.AddListener(OnSoundChange);
        _soundRight.onClick.AddListener(OnSoundChange);
        _musicLeft.onClick.AddListener(OnMusicChange);
        _musicRight.onClick.AddListener(OnMusicChange);
        _languageLeft.onClick.AddListener(OnLanguageChangePrev);
        _languageRight.onClick.AddListener(OnLanguageChangeNext);
        _tipsLeft.onClick.AddListener(OnTipsChange);
        _tipsRight.onClick.AddListener(OnTipsChange);
        
        // The toggles show the inverted off-flags but get no listeners here.
        soundToggle.isOn = !Cyvotor_AudioManager.soundOff;
        musicToggle.isOn = !Cyvotor_AudioManager.musiceOff;
        SetTexts();
    }

    private void SetTexts()
    {
        if (Cyvotor_AudioManager.soundOff)
            _textSound.text = _localization.Get("SettingWindow.Off");
        else
            _textSound.text = _localization.Get("SettingWindow.On");
        
        if (Cyvotor_AudioManager.musiceOff)
            _textMusic.text = _localization.Get("SettingWindow.Off");
        else
            _textMusic.text = _localization.Get("SettingWindow.On");
        
        if (Global.IsTipsOff)
            _textTips.text = _localization.Get("SettingWindow.Off");
        else
            _textTips.text = _localization.Get("SettingWindow.On");
        
        // The language label uses one fixed key, so it shows that key's text in whatever language
        // is active.
        _textLanguage.text = _localization.Get("SettingWindow.Ru");
    }

    void closeButton_OnClick(GameObject go)
    {
        Hide();
    }

    public void OnSoundChange()
    {
        // The flag is flipped first and the label then follows its new value.
        Cyvotor_AudioManager.soundOff = !Cyvotor_AudioManager.soundOff;
        if (Cyvotor_AudioManager.soundOff)
            _textSound.text = _localization.Get("SettingWindow.Off");
        else
            _textSound.text = _localization.Get("SettingWindow.On");
    }
    
    public void OnMusicChange()
    {
        Cyvotor_AudioManager.musiceOff = !Cyvotor_AudioManager.musiceOff;
        if (Cyvotor_AudioManager.musiceOff)
            _textMusic.text = _localization.Get("SettingWindow.Off");
        else
            _textMusic.text = _localization.Get("SettingWindow.On");
    }

    public void OnTipsChange()
    {
        Global.IsTipsOff = !Global.IsTipsOff;
        if (Global.IsTipsOff)
            _textTips.text = _localization.Get("SettingWindow.Off");
        else
            _textTips.text = _localization.Get("SettingWindow.On");
    }

    public void OnLanguageChangeNext()
    {
        // Every label is read again so all of them change to the new language.
        _languageDetector.NextLanguage();
        SetTexts();
    }
    
    public void OnLanguageChangePrev()
    {
        _languageDetector.PreviousLanguage();
        SetTexts();
    }

    public void OnOperatingChange(int changeValue)
    {
        // The int is cast straight to the enum without a range check.
        GameSettingController.inter.gameOperatingType = (GameOperatingType)changeValue;
    }
}
