/*
 * Pause screen that stops game time while it is shown: Show sets Time.timeScale to 0 and Hide sets
 * it back to 1. The main button hides the screen first, restoring time, then leaves through
 * UI_LevelCompleteUI. Restart only hides the screen, which resumes play.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class UI_PauseUI : Cyvotor_ComponentSingletonObject<UI_PauseUI>
{
    public GUI_Button mainButton;
    public GUI_Button restartButton;

    private void Start()
    {
        mainButton.SetNewListener(mainButton_OnClick);
        restartButton.SetNewListener(restartButton_OnClick);

        Hide();
    }

    public override void Show()
    {
        base.Show();

        Time.timeScale = 0;
    }

    public override void Hide()
    {
        base.Hide();

        Time.timeScale = 1;
    }

    private void mainButton_OnClick(GameObject go)
    {
        Hide();
        UI_LevelCompleteUI.instance.mainButton_OnClick(go);
    }

    private void restartButton_OnClick(GameObject go)
    {
        Hide();
    }
}
