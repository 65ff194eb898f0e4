using System;
using System.Globalization;
using System.IO;
using UnityEngine;

/// <summary>
/// Starts the game's main scene as the engine would and plays it from typed commands:
/// "tap N" taps hole N, "pause" taps the pause button, "wait S" runs S seconds, "quit" stops.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Host.Reset(PlayerPrefs.path);
        Run(Console.In, Console.Out);
    }

    /// <summary>Loads Whack_Scene, then prints one line of state after each command.</summary>
    public static void Run(TextReader input, TextWriter output)
    {
        WhackScene.Register();
        Host.LoadScene("Whack_Scene");
        Host.Frame();
        var scene = WhackScene.current;
        output.WriteLine(scene.State());
        for (string line; (line = input.ReadLine()) != null;)
        {
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            if (words[0] == "quit") break;
            if (words[0] == "tap" && words.Length == 2 && int.TryParse(words[1], out int n) && n >= 1 && n <= scene.holes.Length)
                scene.Tap(scene.holes[n - 1].gameObject);
            else if (words[0] == "pause") scene.Tap(scene.pauseButton);
            else if (words[0] == "wait" && words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float s)) Host.Run(s);
            else { output.WriteLine($"commands: tap 1..{scene.holes.Length}, pause, wait SECONDS, quit"); continue; }
            output.WriteLine(scene.State());
        }
        PlayerPrefs.Save();
    }
}
