/*
 * Starts the game at the first argument's scene, or pretitle, with data in GAME_DATA or a temp
 * folder, then runs each line of the input file or standard input until it ends or the engine
 * quits.
 */
using System;
using System.IO;

// The engine's part, for a console: dotnet run --project example -- [SCENE] [INPUT]
public static class Program
{
    public static int Main(string[] args)
    {
        string scene = args.Length > 0 ? args[0] : "pretitle";
        string data = Environment.GetEnvironmentVariable("GAME_DATA") ?? Path.Combine(Path.GetTempPath(), "smashy-game-data");
        using (TextReader input = args.Length > 1 ? File.OpenText(args[1]) : Console.In)
        {
            Game.Start(data, scene);
            string line;
            while (!UnityEngine.Engine.quit && (line = input.ReadLine()) != null)
            {
                Game.Run(line);
            }
        }
        return 0;
    }
}
