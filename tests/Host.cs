using System;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// Plays the example as its start command does, on a prefs file of the test's own.
/// </summary>
public static class Host
{
    public const string ToGame = "click Menu/Canvas_Overlay/Play\nwait 1\nclick Tutorial/Tab8/Close";

    public static void Start(bool keepPrefs = false)
    {
        if (!keepPrefs)
            PlayerPrefs.Path = Path.GetTempFileName();

        Output(Program.Start);
    }

    /// <summary>
    /// Runs the example's commands, one a line, and gives what they printed.
    /// </summary>
    public static string Run(string commands) => Output(() => commands.Split('\n').ToList().ForEach(Program.Run));

    /// <summary>
    /// A straight shot whose balls all land, then time for them to come back.
    /// </summary>
    public static string Volley(int balls) =>
        "press 540 400\nrelease 540 400\nwait 1\n" + string.Concat(Enumerable.Range(0, balls).Select(b => $"hit {b} Ground\n")) + "wait 2.5";

    /// <summary>
    /// From a game just begun, volleys that land until a block reaches the bottom row.
    /// </summary>
    public static string ToGameOver => string.Join("\n", Enumerable.Range(1, 4).Select(Volley));

    public static string Output(Action run)
    {
        var output = new StringWriter();
        var console = Console.Out;
        Console.SetOut(output);
        try
        {
            run();
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }
}
