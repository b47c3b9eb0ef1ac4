/// <summary>
/// Small shared helpers.
/// </summary>
public static class Cyvotor_Tools
{
    /// <summary>
    /// Whole seconds as parts two-digit fields, the first one unbounded: (65, 2) gives "01:05" and
    /// (3725, 3) gives "01:02:05".
    /// </summary>
    public static string TimeString(int seconds, int parts)
    {
        string text = string.Empty;
        for (int i = 0; i < parts; i++)
        {
            int value = i == parts - 1 ? seconds : seconds % 60;
            text = value.ToString("00") + (i == 0 ? string.Empty : ":") + text;
            seconds /= 60;
        }

        return text;
    }
}
