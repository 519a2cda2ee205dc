// The start: registers the Game scene, loads it and runs the engine stand-in's player loop on the
// commands typed on standard input (see README.md).
using System;
using System.Globalization;
using UnityEngine;

// The scene is registered under "Game" so the Load call below can build it from GameScene.Build.
Player.Register("Game", GameScene.Build);
Player.Load("Game");
Player.Frame();
string line;
// The loop ends at end of input, when ReadLine returns null, or on quit.
while ((line = Console.ReadLine()) != null)
{
    // Removing empty entries lets repeated spaces still split cleanly; a blank line gives zero
    // words and is skipped.
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0) continue;
    try
    {
        switch (words[0])
        {
            case "wait":
                // The invariant culture makes "0.5" parse with a dot on every system locale.
                Player.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
                break;
            case "tap":
                // The path comes from the raw line after "tap ", so paths containing spaces stay
                // whole; a bare "tap" throws ArgumentOutOfRangeException and prints the usage
                // line.
                string path = line.Trim().Substring(4).Trim();
                // A non-null result from Player.Tap is printed instead of the "tapped"
                // confirmation.
                Console.WriteLine(Player.Tap(path) ?? "tapped " + path);
                break;
            case "show":
                Console.Write(Player.Show());
                break;
            case "pause":
                Player.Pause(true);
                break;
            case "resume":
                Player.Pause(false);
                break;
            case "screen":
                Player.SetScreen(int.Parse(words[1]), int.Parse(words[2]));
                break;
            case "quit":
                return;
            default:
                Console.WriteLine("commands: wait S, tap PATH, show, pause, resume, screen W H, quit");
                break;
        }
    }
    catch (Exception e) when (e is IndexOutOfRangeException || e is ArgumentOutOfRangeException || e is FormatException)
    {
        // Missing arguments, a bare tap and non-numeric values all land here and the loop
        // continues; any other exception propagates.
        Console.WriteLine("usage: wait S | tap PATH | screen W H");
    }
}
