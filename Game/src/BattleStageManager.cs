using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The battle ladder, lowest stage first.
/// </summary>
public class BattleStageManager : ScriptableObject
{
    public List<BattleStage.Stage> stages = new List<BattleStage.Stage>();

    /// <summary>
    /// Climbs the ladder with total stars (below zero counts as none) and returns the stage reached;
    /// starsInStage gets the stars earned inside it, at most its starCount on the last stage.
    /// With stages of 3 and 5 stars, 4 gives the second stage with 1 star.
    /// </summary>
    public BattleStage.Stage GetStage(int total, ref int starsInStage)
    {
        int stars = total > 0 ? total : 0;
        for (int i = 0; i < stages.Count - 1; i++)
        {
            int need = stages[i].starCount;
            if (need <= 0 || stars < need)
            {
                starsInStage = stars;
                return stages[i];
            }

            stars -= need;
        }

        BattleStage.Stage last = stages[stages.Count - 1];
        starsInStage = last.starCount > 0 && stars > last.starCount ? last.starCount : stars;
        return last;
    }
}
