using System;
using UnityEngine;

/// <summary>
/// Holds the stage type of the battle ladder.
/// </summary>
public static class BattleStage
{
    /// <summary>
    /// A rung of the ladder; starCount is the stars needed to pass it, 0 for an open-ended stage.
    /// </summary>
    [Serializable]
    public class Stage
    {
        public string name;
        public Sprite icon;
        public int starCount;
    }
}
