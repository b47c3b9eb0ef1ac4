using UnityEngine;

/// <summary>
/// One side of a battle: a nickname and the score and win of each of the three rounds.
/// </summary>
public class ShootingPlayer
{
    public string playerName;
    public bool isWin;

    private readonly RoundData[] m_rounds = { new RoundData(), new RoundData(), new RoundData() };

    /// <summary>
    /// Draws a name from the '='-separated list in Resources/Nick.
    /// </summary>
    public void SetRandomName()
    {
        string[] names = (Resources.Load("Nick") as TextAsset).text.Split('=');
        playerName = names[Random.Range(0, names.Length)];
    }

    public RoundData GetRoundData(int round)
    {
        return m_rounds[round];
    }

    public void SetRoundWin(int round)
    {
        m_rounds[round].isWin = true;
    }

    public bool GetRoundWin(int round)
    {
        return m_rounds[round].isWin;
    }

    /// <summary>
    /// Adds the shot's points to the round.
    /// </summary>
    public void SetRoundScore(int round, int ring)
    {
        m_rounds[round].score += ring;
    }

    public class RoundData
    {
        public int score;
        public bool isWin;
    }
}
