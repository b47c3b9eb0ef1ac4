using System;
using UnityEngine;

/// <summary>
/// Tells whether this launch is the first one of a new calendar day; the last day played is kept
/// in PlayerPrefs.
/// </summary>
public class TimeManager
{
    private static TimeManager m_inter;

    public static TimeManager inter
    {
        get
        {
            if (m_inter == null)
            {
                m_inter = new TimeManager();
                m_inter.Init();
            }

            return m_inter;
        }
    }

    private bool m_isNewDay;

    public bool isNewDay
    {
        get { return m_isNewDay; }
    }

    /// <summary>
    /// Can run more than once: a new day stays new for the whole session.
    /// </summary>
    public void Init()
    {
        string today = DateTime.Today.ToString("yyyy-MM-dd");
        if (PlayerPrefs.GetString("LastPlayDay", string.Empty) != today)
        {
            PlayerPrefs.SetString("LastPlayDay", today);
            m_isNewDay = true;
        }
    }
}
