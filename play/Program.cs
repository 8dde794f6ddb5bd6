using System;
using UnityEngine;

/// <summary>
/// The game's start, a host standing in for the engine's player: builds the Splash scene, runs to
/// the main menu, then plays the commands read one a line from standard input until quit or the end
/// of the input.
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        Commands commands = new Commands();
        commands.RealPace = true;
        commands.StartGame();
        Console.WriteLine("(main menu reached; " + Commands.HELP + ")");
        bool echo = Console.IsInputRedirected;
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (echo && line.Trim().Length > 0)
            {
                Console.WriteLine("> " + line.Trim());
            }
            if (!commands.Run(line))
            {
                break;
            }
        }
        Application.Quit();
        return 0;
    }
}
