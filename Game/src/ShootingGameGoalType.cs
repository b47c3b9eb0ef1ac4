/// <summary>
/// What a level counts: points on round targets or kills of hunted characters.
/// </summary>
public enum ShootingGameGoalType
{
    Score,
    Kill
}
