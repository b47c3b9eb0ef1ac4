using System.Collections.Generic;

/// <summary>
/// One shot, or the live prediction while aiming: the points of the ring hit (0 for none) and the
/// target hit, if any.
/// </summary>
public class FireData
{
    public int ring;
    public bool isMiss;
    public List<ShootingTarget> targets = new List<ShootingTarget>();
}
