/*
 * Controls one booster button. At start it loads the booster's stored count; when that count is
 * zero or less it hides the count, greys the button and marks it unusable. In kill-goal levels it
 * hides the whole button. When UI_GameUI forwards a click, UseBooster sets the matching one-shot
 * flag on ShootingPlayerController, calls ChangeCount(-1) and greys the button, so a component is
 * used at most once.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_GameUI_GameBoosterUI : MonoBehaviour
{
    public GUI_Button button;
    public ShootingGameBooster booster;
    public GameObject countUI;
    public Text countText;
    public Image icon;

    private GUI_Materials guiMaterials;
    /// <summary>
    /// Starts true and becomes false when the stored count is empty or after one successful use;
    /// UseBooster refuses while it is false.
    /// </summary>
    private bool haveBooster = true;

    private void Start()
    {
        guiMaterials = GetComponent<GUI_Materials>();

        booster.Load();
        if (booster.count <= 0)
        {
            countUI.SetActive(false);
            haveBooster = false;
            guiMaterials.SetGrayShader();
        }

        icon.sprite = booster.icon;

        // The count and icon are set up before this check, so they work without a GameController;
        // only the goal-based visibility needs one.
        if (GameController.instance == null) return;

        switch (GameController.instance.gameLevel.goalType)
        {
            case ShootingGameGoalType.Score:
                gameObject.SetActive(true);
                break;
            case ShootingGameGoalType.Kill:
                gameObject.SetActive(false);
                break;
        }
    }

    private void Update()
    {
        // The count text is refreshed each frame only while countUI is active, and Start switches
        // countUI off for an empty booster.
        if (countUI.activeSelf)
        {
            countText.text = booster.count.ToString();
        }
    }

    public void SetNewListener(GUI_Button.OnGUI_ButtonEventClick clickEvent)
    {
        button.SetNewListener(clickEvent);
    }

    public void SetGrayShader()
    {
        guiMaterials.SetGrayShader();
    }

    public bool UseBooster()
    {
        if (!haveBooster) return false;

        switch (booster.type)
        {
            case ShootingGameBooster.BoosterType.ClearWind:
                // Each type is refused while the player's flag for it is already set, so no
                // booster is spent on an effect that is already on. Clear-wind also asks
                // GameController to clear the wind.
                if (ShootingPlayerController.instance.useClearWind) return false;

                ShootingPlayerController.instance.useClearWind = true;
                GameController.instance.ClearWind();
                break;
            case ShootingGameBooster.BoosterType.MaxZoom:
                if (ShootingPlayerController.instance.useMaxZoom) return false;

                ShootingPlayerController.instance.useMaxZoom = true;
                break;
            case ShootingGameBooster.BoosterType.ScoreBouns:
                if (ShootingPlayerController.instance.useScoreBouns) return false;

                ShootingPlayerController.instance.useScoreBouns = true;
                break;
        }

        // Runs once a type check has passed. It calls ChangeCount(-1) and then blocks further use
        // of this button, whatever count remains.
        booster.ChangeCount(-1);
        SetGrayShader();
        haveBooster = false;
        return true;
    }
}
