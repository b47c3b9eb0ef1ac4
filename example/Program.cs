using System;
using System.IO;

/// <summary>
/// Starts the game as Unity would, runs frames until the start settles and prints the texts on screen.
/// The saves stay in the folder given as the first argument (by default beside the program).
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        Scenes.Boot(args.Length > 0 ? args[0] : Path.Combine(AppContext.BaseDirectory, "saves"));
        Scenes.Settle();
        Console.WriteLine("On screen:");
        foreach (var text in Widgets.Texts())
        {
            Console.WriteLine("  " + text);
        }

        return 0;
    }
}
