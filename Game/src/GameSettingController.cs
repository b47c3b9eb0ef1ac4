/*
 * Keeps the game operating type in a lazily created singleton that survives scene loads. The value
 * is read from PlayerPrefs when the singleton is created and written back on every assignment.
 */
using UnityEngine;

public class GameSettingController : MonoBehaviour
{
    private static GameSettingController m_inter;

    public static GameSettingController inter
    {
        get
        {
            // The first access builds a persistent GameObject and loads the saved value.
            if (m_inter == null)
            {
                GameObject manager = new GameObject();
                m_inter = manager.AddComponent<GameSettingController>();
                DontDestroyOnLoad(manager);
                manager.name = "GameSettingController";
                m_inter.Init();
            }

            return m_inter;
        }
    }

    //Data
    private GameOperatingType m_gameOperatingType;

    public GameOperatingType gameOperatingType
    {
        get { return m_gameOperatingType; }
        set
        {
            m_gameOperatingType = value;
            Save();
        }
    }

    public void Init()
    {
        // A missing key reads as 0, which casts to the enum's zero value.
        m_gameOperatingType = (GameOperatingType) PlayerPrefs.GetInt("GameOperatingType");
    }

    private void Save()
    {
        PlayerPrefs.SetInt("GameOperatingType", (int) m_gameOperatingType);
    }
}
