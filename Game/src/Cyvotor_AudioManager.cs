using UnityEngine;

/// <summary>
/// Plays sound effects. Created on first access and kept across scene loads; the sound and music
/// switches are saved in PlayerPrefs.
/// </summary>
public class Cyvotor_AudioManager : MonoBehaviour
{
    private static Cyvotor_AudioManager m_inter;

    public static Cyvotor_AudioManager inter
    {
        get
        {
            if (m_inter == null)
            {
                GameObject manager = new GameObject();
                manager.name = "Cyvotor_AudioManager";
                m_inter = manager.AddComponent<Cyvotor_AudioManager>();
                m_inter.m_source = manager.AddComponent<AudioSource>();
                DontDestroyOnLoad(manager);
            }

            return m_inter;
        }
    }

    public static bool soundOff
    {
        get { return PlayerPrefs.GetInt("SoundOff") == 1; }
        set { PlayerPrefs.SetInt("SoundOff", value ? 1 : 0); }
    }

    public static bool musiceOff
    {
        get { return PlayerPrefs.GetInt("MusicOff") == 1; }
        set { PlayerPrefs.SetInt("MusicOff", value ? 1 : 0); }
    }

    private AudioSource m_source;

    /// <summary>
    /// A screen without a setting plays nothing.
    /// </summary>
    public void Play(Cyvotor_AudioSetting setting)
    {
        if (soundOff || setting == null)
            return;

        m_source.PlayOneShot(setting.clip, setting.volume);
    }
}
