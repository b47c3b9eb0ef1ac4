/*
 * Shows one level button in the hunt list. SetLevel loads the level's saved data and labels it
 * with the given prefix and the level's 1-based number. An unlocked level gets a star sprite
 * chosen by its star count and has the grey shader removed. A locked level gets the lock panel and
 * the grey shader. UI_HuntUI reads the level back through the level property when the button is
 * clicked.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_Hunt_LevelUI : MonoBehaviour
{
    public Sprite star3Icon;
    public Sprite star2Icon;
    public Sprite star1Icon;
    public Text levelText;
    public Image starImage;

    public GameObject unlockUI;
    public GameObject lockUI;

    private GUI_Materials m_guiMaterials;
    private GameLevel m_level;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public GUI_Materials gUI_Materials
    {
        get
        {
            // Fetched and cached on first access, so SetLevel can run right after Instantiate
            // without any earlier setup.
            if (m_guiMaterials == null)
            {
                m_guiMaterials = GetComponent<GUI_Materials>();
            }

            return m_guiMaterials;
        }
    }

    public GameLevel level { get { return m_level; } }

    public void SetLevel(GameLevel setLevel, string value)
    {
        // A null level is ignored, and the button keeps showing its previous level and level
        // property.
        if (setLevel == null) return;

        m_level = setLevel;

        setLevel.LoadData();
        levelText.text = value + ":" + (setLevel.levelID + 1);

        if (setLevel.isUnlock)
        {
            // The colour is reset to white first, so a pooled button reused after a zero-star
            // level is not left darkened. Zero stars shows the one-star sprite tinted black at 40%
            // alpha, and a count outside 0–3 keeps the previous sprite.
            starImage.color = Color.white;
            switch (setLevel.starCount)
            {
                case 0:
                    starImage.color = new Color(0f, 0f, 0f, 0.4f);
                    starImage.sprite = star1Icon;
                    break;
                case 1:
                    starImage.sprite = star1Icon;
                    break;
                case 2:
                    starImage.sprite = star2Icon;
                    break;
                case 3:
                    starImage.sprite = star3Icon;
                    break;
            }

            unlockUI.SetActive(true);
            lockUI.SetActive(false);

            gUI_Materials.CancelGrayShader();
        }
        else
        {
            unlockUI.SetActive(false);
            lockUI.SetActive(true);

            gUI_Materials.SetGrayShader();
        }
    }
}
