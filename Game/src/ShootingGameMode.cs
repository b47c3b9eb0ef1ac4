/// <summary>
/// How a level is played: a training level, a three-round battle against the computer, or free shooting.
/// </summary>
public enum ShootingGameMode
{
    Levels,
    Battle,
    Free
}
