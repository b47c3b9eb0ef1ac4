using System;
using UnityEngine;

/// <summary>
/// One level asset: its rules and its saved progress, kept in PlayerPrefs under "Level:" + asset name.
/// The first level of a list (levelID 0) is always unlocked; a level needs a video only when
/// needVideoUnlock says so.
/// </summary>
public class GameLevel : ScriptableObject
{
    [Serializable]
    public class KillGoalData
    {
        public bool isFixedOrgan;
        public ShootingOrganTargetType fixedOrgan;
    }

    public int levelID;
    public string loadSceneName;
    public GameLevel nextLevel;
    public GameLevel unlockPremise;
    public bool needVideoUnlock;

    public ShootingGameMode gameMode;
    public ShootingGameGoalType goalType;
    public ShootingGameLimitType limitType;
    public int bulletLimit = 10;
    public float timeLimit = 60f;
    // Score (or kill count for Kill goals) needed for 1, 2 and 3 stars.
    public int[] starScores = new int[3];
    public KillGoalData killGoalData = new KillGoalData();

    public bool haveWind;
    public float minWindIntensity;
    public float maxWindIntensity;
    public ShootingTargetSetting targetSetting;
    public float targetDistance = 100f;

    public bool isUnlock { get; private set; }
    public bool isVideoUnlock { get; private set; }
    public int starCount { get; private set; }
    public int bestScore { get; private set; }

    private string Key(string item)
    {
        return "Level:" + name + ":" + item;
    }

    public void LoadData()
    {
        starCount = PlayerPrefs.GetInt(Key("Star"));
        bestScore = PlayerPrefs.GetInt(Key("BestScore"));
        isVideoUnlock = !needVideoUnlock || PlayerPrefs.GetInt(Key("VideoUnlock")) == 1;
        // A level also opens once its premise level has been won.
        isUnlock = levelID == 0 || PlayerPrefs.GetInt(Key("Unlock")) == 1 ||
                   (unlockPremise != null && PlayerPrefs.GetInt(unlockPremise.Key("Star")) > 0);
    }

    public void UnlockVideo()
    {
        isVideoUnlock = true;
        PlayerPrefs.SetInt(Key("VideoUnlock"), 1);
    }

    public int GetStarScore(int stars)
    {
        return starScores[stars - 1];
    }

    /// <summary>
    /// Keeps the best star count.
    /// </summary>
    public void SetStar(int stars)
    {
        if (stars <= starCount) return;

        starCount = stars;
        PlayerPrefs.SetInt(Key("Star"), stars);
    }

    public void UnlockNextLevel()
    {
        PlayerPrefs.SetInt(GetNextLevel().Key("Unlock"), 1);
    }

    /// <summary>
    /// The last level of a list gives itself.
    /// </summary>
    public GameLevel GetNextLevel()
    {
        return nextLevel != null ? nextLevel : this;
    }

    public bool SetBestScore(int score)
    {
        if (score <= bestScore) return false;

        bestScore = score;
        PlayerPrefs.SetInt(Key("BestScore"), score);
        return true;
    }
}
