using UnityEngine;

/// <summary>
/// The player's lasting progress: gold, experience and the level it makes, battle wins and today's
/// rewarded videos. Every value is read from and written to PlayerPrefs at once.
/// </summary>
public class PlayerDataManager
{
    private static PlayerDataManager m_inter;

    public static PlayerDataManager inter
    {
        get
        {
            if (m_inter == null)
            {
                m_inter = new PlayerDataManager();
            }

            return m_inter;
        }
    }

    private readonly PlayerNewDayData m_newDayData = new PlayerNewDayData();

    public PlayerNewDayData playerNewDayData
    {
        get { return m_newDayData; }
    }

    public int gold
    {
        get { return PlayerPrefs.GetInt("PlayerGold"); }
        set { PlayerPrefs.SetInt("PlayerGold", value); }
    }

    public int exp
    {
        get { return PlayerPrefs.GetInt("PlayerExp"); }
        set { PlayerPrefs.SetInt("PlayerExp", value); }
    }

    /// <summary>
    /// Battle wins minus losses; it can drop below zero.
    /// </summary>
    public int winCount
    {
        get { return PlayerPrefs.GetInt("PlayerWinCount"); }
        set { PlayerPrefs.SetInt("PlayerWinCount", value); }
    }

    public int preWinCount
    {
        get { return PlayerPrefs.GetInt("PlayerPreWinCount"); }
        set { PlayerPrefs.SetInt("PlayerPreWinCount", value); }
    }

    /// <summary>
    /// {zero-based level, experience within it, experience the level needs}. Level n needs
    /// 100 * (n + 1): 250 experience is level 1 with 150/200.
    /// </summary>
    public int[] playerLevelData
    {
        get
        {
            int level = 0;
            int rest = exp;
            while (rest >= 100 * (level + 1))
            {
                rest -= 100 * (level + 1);
                level++;
            }

            return new int[] { level, rest, 100 * (level + 1) };
        }
    }

    /// <summary>
    /// Clears the daily video counts on the first launch of a day.
    /// </summary>
    public void Init()
    {
        if (TimeManager.inter.isNewDay)
        {
            m_newDayData.videoGetGold = 0;
            m_newDayData.videoGetDiamond = 0;
            m_newDayData.videoGetMoves = 0;
            m_newDayData.videoGetEnergy = 0;
        }
    }

    /// <summary>
    /// Rewarded videos watched today, per reward kind.
    /// </summary>
    public class PlayerNewDayData
    {
        public int videoGetGold
        {
            get { return PlayerPrefs.GetInt("VideoGetGold"); }
            set { PlayerPrefs.SetInt("VideoGetGold", value); }
        }

        public int videoGetDiamond
        {
            get { return PlayerPrefs.GetInt("VideoGetDiamond"); }
            set { PlayerPrefs.SetInt("VideoGetDiamond", value); }
        }

        public int videoGetMoves
        {
            get { return PlayerPrefs.GetInt("VideoGetMoves"); }
            set { PlayerPrefs.SetInt("VideoGetMoves", value); }
        }

        public int videoGetEnergy
        {
            get { return PlayerPrefs.GetInt("VideoGetEnergy"); }
            set { PlayerPrefs.SetInt("VideoGetEnergy", value); }
        }
    }
}
