using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game as the example does, on a save folder of its own, and plays input lines.</summary>
static class Play
{
    /// <summary>A fresh save, loaded and ready to change before the first scene.</summary>
    public static void FreshSave()
    {
        string folder = Path.Combine(Path.GetTempPath(), "smashy-test-" + Guid.NewGuid().ToString("N"));
        Game.Start(folder, "cutscene2");
        UnityEngine.Random.InitState(0);
        EndLevelUI.tries = 0;
        LevelManager.RELAY_MODE = false;
        LevelManager.RELAY_DEAD = new bool[GameManager.smashies.Length];
        UnityEngine.Advertisements.Advertisement.ready = true;
        GameManager.Load();
    }

    public static void Scene(string name)
    {
        GameManager.Save();
        Engine.LoadScene(name);
    }

    public static void Input(params string[] lines)
    {
        foreach (string line in lines) Assert.True(Game.Run(line), line);
    }

    public static string ExampleInput(string file)
    {
        string dir = AppContext.BaseDirectory;
        while (!File.Exists(Path.Combine(dir, "example", file))) dir = Path.GetDirectoryName(dir);
        return Path.Combine(dir, "example", file);
    }

    public static T Find<T>(string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }

    /// <summary>The level made playable and its ball launched by a first trampoline.</summary>
    public static void Launch()
    {
        Input("wait 0.1", "down -1 -2", "move 1 -2", "up 1 -2", "wait 0.5");
    }
}
