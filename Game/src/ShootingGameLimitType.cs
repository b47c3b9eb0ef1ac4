/// <summary>
/// What ends a training level: the shots allowed or the time allowed.
/// </summary>
public enum ShootingGameLimitType
{
    Bullet,
    Time
}
