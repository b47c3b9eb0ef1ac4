using UnityEngine;

/// <summary>
/// A booster the store sells and a level spends; its count is saved under "Booster:" + name.
/// </summary>
public class ShootingGameBooster : ScriptableObject
{
    public enum BoosterType
    {
        ClearWind,
        MaxZoom,
        ScoreBouns
    }

    public BoosterType type;
    public Sprite icon;

    public int count { get; private set; }

    public void Load()
    {
        count = PlayerPrefs.GetInt("Booster:" + name + ":Count");
    }

    public void ChangeCount(int delta)
    {
        Load();
        count += delta;
        PlayerPrefs.SetInt("Booster:" + name + ":Count", count);
    }
}
