/// <summary>
/// Control scheme: Touch (0, the default when nothing is saved) or on-screen buttons.
/// </summary>
public enum GameOperatingType
{
    Touch,
    Button
}
