using UnityEngine;

/// <summary>
/// A list of levels (training or hunting), split into pages.
/// </summary>
public class GameLevelManager : ScriptableObject
{
    public GameLevelGroup[] groups = new GameLevelGroup[0];

    public int groupCount
    {
        get { return groups.Length; }
    }

    public GameLevelGroup GetGroup(int index)
    {
        return groups[index];
    }
}
