/*
 * Shows one level's button in the level list: its number, a star-rating sprite and its lock state,
 * and passes clicks to a listener set by the owner. SetLevel loads the level's saved data first,
 * then picks between the unlocked and locked looks.
 */
using UnityEngine;
using UnityEngine.UI;
using DefaultNamespace;

public class UI_GameLevel_LevelIcon : MonoBehaviour
{
    public Text levelText;
    public Image starLevel;
    public Sprite[] starLevelSprite;
    public GameObject unlockUI;
    public GameObject lockUI;
    public GameObject lockVideoUI;

    private GameLevel m_Level;
    GUI_Button button;
    GUI_Materials gui_Materials;

    public GameLevel getLevel
    {
        get { return m_Level; }
    }

    void Awake()
    {
        button = GetComponent<GUI_Button>();
        gui_Materials = GetComponent<GUI_Materials>();
    }

    public void SetLevel(GameLevel level)
    {
        // The data is loaded before any flag is read below.
        level.LoadData();
        m_Level = level;
        
        if (level.isVideoUnlock)
        {
            lockVideoUI.SetActive(false);
        }

        if (level.isUnlock)
        {
            Debug.Log("===SetLevel.level.isUnlock");
            unlockUI.SetActive(true);
            lockUI.SetActive(false);
            levelText.text = (level.levelID + 1).ToString();
            // The star count is 1-based and the sprites are 0-based: 2 stars picks sprite 1, and 0
            // stars hides the image.
            int starCount = level.starCount -1;
            if (starCount >= 0 && starCount < starLevelSprite.Length)
                starLevel.sprite = starLevelSprite[starCount];
            if(level.starCount == 0)
                starLevel.gameObject.SetActive(false);
            // An unlocked level not yet unlocked by video shows the video lock overlay; only
            // video-unlocked levels clear the gray shader.
            if (!level.isVideoUnlock)
            {
                lockVideoUI.SetActive(true);
            }
            else
            {
                gui_Materials.CancelGrayShader();                
            }
        }
        else
        {
            unlockUI.SetActive(false);
            lockUI.SetActive(true);
            gui_Materials.SetGrayShader();
        }
    }

    public void SetNewListener(GUI_Button.OnGUI_ButtonEventClick clickEvent)
    {
        // Fetches the button here if Awake has not set it yet.
        if (button == null)
            button = GetComponent<GUI_Button>();
        button.SetNewListener(clickEvent);
    }
}
