using System;

/// <summary>
/// One page of levels in a GameLevelManager.
/// </summary>
[Serializable]
public class GameLevelGroup
{
    public GameLevel[] levels = new GameLevel[0];

    public int levelCount
    {
        get { return levels.Length; }
    }

    public GameLevel GetLevel(int index)
    {
        return levels[index];
    }
}
