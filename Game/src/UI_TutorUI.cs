/*
 * Runs the tutorial overlay. Six localized step texts are loaded on injection. ShowTutor opens the
 * description window and blocker for a step, adds a pointing hand for steps 3 and up, and marks
 * the step in PlayerPrefs so it is not shown again. The Next button moves a stored counter forward
 * and hides the overlay once it reaches 3. Step 0 opens by itself only while the game has been
 * started fewer than two times.
 */
using UnityEngine;
using Zenject;

public class UI_TutorUI : Cyvotor_ComponentSingletonObject<UI_TutorUI>
{

    /// <summary>
    /// Empty until injection, so before then ShowTutor does nothing, because every number fails the
    /// length check.
    /// </summary>
    private string[] _tutorTexts = new string[0];
    [SerializeField]
    private GameObject _descriptionWindow;
    [SerializeField]
    private GameObject _bloker;
    [SerializeField]
    private GameObject _handObject;
    private RectTransform _handRect;
    [SerializeField]
    private GUI_Button _nextButton;
    [SerializeField]
    private UnityEngine.UI.Text _descriptText;

    private static Acme.Localization.Interfaces.ILocalization _localization;

    [Inject]
    private void Initialize(Acme.Localization.Interfaces.ILocalization localization)
    {
        _localization = localization;

        _tutorTexts = new string[] { _localization.Get("TutorWindow.Tutor1"),
                                     _localization.Get("TutorWindow.Tutor2"),
                                     _localization.Get("TutorWindow.Tutor3"),
                                     _localization.Get("TutorWindow.Tutor4"),
                                     _localization.Get("TutorWindow.Tutor5"),
                                     _localization.Get("TutorWindow.Tutor6")};
    }

    [SerializeField]
    private RectTransform[] _rectTransformTutors;

    /// <summary>
    /// Every read and write goes straight to PlayerPrefs, so the step reached survives restarts.
    /// </summary>
    private int _countTutor
    {
        get { return PlayerPrefs.GetInt("CountTutor", 0); }
        set { PlayerPrefs.SetInt("CountTutor", value); }
    }



    // Use this for initialization
    private void Start()
    {
        _handRect = _handObject.GetComponent<RectTransform>();
        _nextButton.SetNewListener(NextTutor);

        _descriptionWindow.SetActive(false); 
        _bloker.SetActive(false);
        _handObject.SetActive(false);

        //Нужно для первого обучения
        if (DefaultNamespace.Global.StartGameCount < 2)
            ShowTutor(0);

    }

    private void NextTutor(GameObject go)
	{
        // A counter of 0 becomes 1 and step 1 is shown. From 2 it becomes 3 and the overlay is
        // hidden, so Next only walks steps 1 and 2.
        _countTutor++;
        if (_countTutor < 3)
        {
            ShowTutor(_countTutor);
        }
        else
            HideTutor();
        
	}

	public void ShowTutor(int number, Vector3 hPosition = new Vector3())
	{
        // Nothing happens when the step is already marked done or lies outside the loaded texts.
        if (!PlayerPrefs.HasKey("TutorID:" + number + " is done") && number < _tutorTexts.Length) 
        {
            _descriptionWindow.SetActive(true);
            _bloker.SetActive(true);
            _descriptText.text = _tutorTexts[number];

            // Steps 3 and up place the hand at _rectTransformTutors[number - 3], so step 5 uses
            // entry 2.
            if (number - 3 >= 0)
            {                
                _handObject.SetActive(true);
                _handRect.localPosition = _rectTransformTutors[number - 3].localPosition; 
            }
            // ShowTutor and IsTutorDone test only whether this key exists, not what it holds.
            PlayerPrefs.SetString("TutorID:" + number + " is done", "TRUE");
        }
	}

	public void HideTutor()
	{
		_descriptionWindow.SetActive(false);
		_bloker.SetActive(false);
        _handObject.SetActive(false);
	}

    public bool IsTutorDone(int number)
    {
        return PlayerPrefs.HasKey("TutorID:" + number + " is done");
    }
}
