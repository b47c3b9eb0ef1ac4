/// <summary>
/// Tutorial steps that are named; the value is the step number UI_TutorUI.ShowTutor takes.
/// </summary>
public static class TutorData
{
    public enum TutorType
    {
        GiveWind = 3
    }
}
