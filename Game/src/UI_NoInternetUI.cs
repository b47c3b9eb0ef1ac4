/*
 * Shows or hides the no-internet window and its mask together. Show and Hide override the base
 * versions without calling them, and Start hides both.
 */
using UnityEngine;

public class UI_NoInternetUI : Cyvotor_ComponentSingletonObject<UI_NoInternetUI>
{
    [SerializeField] private GameObject _window;
    [SerializeField] private GameObject _masck;
    void Start()
    {
        _window.SetActive(false);
        _masck.SetActive(false);
        Hide();
    }

    public override void Show()
    {
        _window.SetActive(true);
        _masck.SetActive(true);
    }

    public override void Hide()
    {
        _window.SetActive(false);
        _masck.SetActive(false);
    }
}
