using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The state of one match on a level. Score goals are measured by gameScore and Kill goals by
/// curKillCout, both against the level's star scores; three stars meet the goal in full.
/// </summary>
public class GamingData
{
    private GameLevel m_level;
    private List<ShootingCharacters> m_killed = new List<ShootingCharacters>();

    public int fireCount;
    public float gameTimeFloat;
    public float gamingStartTime;
    public int gameScore;
    public int starLevel;
    public int rewardCoin;
    public int rewardExp;
    public bool isNewBestScore;
    // Levels: shots resolved. Battle: the round index, 0 to 2.
    public int roundCount;
    public int setFireCount;
    public ShootingPlayer currentPlayer;

    public int curKillCout { get; private set; }

    public GamingData(GameLevel level)
    {
        m_level = level;
    }

    public float gameTimeFloatLeft
    {
        get { return Mathf.Max(0f, m_level.timeLimit - gameTimeFloat); }
    }

    public int gameTimeLeft
    {
        get { return Mathf.CeilToInt(gameTimeFloatLeft); }
    }

    public int maxKillCount
    {
        get { return m_level.GetStarScore(3); }
    }

    public int roundLeft
    {
        get { return m_level.gameMode == ShootingGameMode.Battle ? 3 - roundCount : m_level.bulletLimit - roundCount; }
    }

    private int goalValue
    {
        get { return m_level.goalType == ShootingGameGoalType.Kill ? curKillCout : gameScore; }
    }

    public bool meetMinGoal
    {
        get { return goalValue >= m_level.GetStarScore(1); }
    }

    public bool goalSuccess
    {
        get { return goalValue >= m_level.GetStarScore(3); }
    }

    /// <summary>
    /// Each character counts once, and under a fixed-organ goal only when shot in that organ.
    /// </summary>
    public void AddKillTarget(ShootingCharacters characters, ShootingOrganTargetType organTargetType)
    {
        if (m_killed.Contains(characters)) return;

        m_killed.Add(characters);
        if (!m_level.killGoalData.isFixedOrgan || organTargetType == m_level.killGoalData.fixedOrgan)
        {
            curKillCout++;
        }
    }

    public void EnemyAlert()
    {
        foreach (ShootingCharacters characters in Object.FindObjectsOfType<ShootingCharacters>())
        {
            characters.Alert();
        }
    }

    public void EnemyRun()
    {
        foreach (ShootingCharacters characters in Object.FindObjectsOfType<ShootingCharacters>())
        {
            characters.Run();
        }
    }

    public bool enemyRunOut
    {
        get
        {
            foreach (ShootingCharacters characters in Object.FindObjectsOfType<ShootingCharacters>())
            {
                if (characters.inPlay) return false;
            }

            return true;
        }
    }
}
