/*
 * Shows and hides a rating prompt made of a window object and a mask object, both hidden at Start.
 * ShowWindow turns them on after a 0.6-second delay. Rate opens a store page, hides both objects
 * and saves a PlayerPrefs flag.
 */
using UnityEngine;

public class Rate_Us_UI : Cyvotor_ComponentSingletonObject<Rate_Us_UI>
{
    #region Variant
    [SerializeField] private GameObject _window;
    [SerializeField] private GameObject _masck;
    #endregion



    #region MonoBehaviour
    private void Start()
    {
        _window.SetActive(false);
        _masck.SetActive(false);
    }
    #endregion



    #region Logic Code
    public void ShowWindow()
    {
        // Invoke finds the method by its string name, so renaming ShowBlyat without changing this
        // string stops the window from appearing.
        Invoke("ShowBlyat", 0.6f);
    }

    private void ShowBlyat()
    {
        _window.SetActive(true);
        _masck.SetActive(true);
    }

    public override void Hide()
    {
        _window.SetActive(false);
        _masck.SetActive(false);
    }

    public void Rate()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.app");
        Hide();
        PlayerPrefs.SetString("RateUsDone", "TRUE");
    }
    #endregion
}
