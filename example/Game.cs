/*
 * Drives the game from text. Start prepares the data folder, hands the engine this program's scene
 * builder and resources, then loads the first scene; Run turns each input line into a touch, a
 * key, a button click, a contact between two named objects or a printout of the screen's text.
 * Game time advances only through Frame, which steps the engine by FrameTime and then clears
 * input, so a touch or key set by Run lasts exactly one frame.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does the engine's part: starts the game at a scene, builds each scene the code loads, and
/// plays input lines into frames of 0.02 s of game time.
/// </summary>
public static class Game
{
    public const float FrameTime = 0.02f;

    public static void Start(string dataFolder, string scene)
    {
        // Order matters: the folder exists before persistentDataPath points at it, and the builder
        // and resources are in place before the first scene loads.
        Directory.CreateDirectory(dataFolder);
        Engine.Reset();
        Application.persistentDataPath = dataFolder;
        Engine.sceneBuilder = Scenes.Build;
        Scenes.RegisterResources();
        Engine.LoadScene(scene);
    }

    public static void Frames(float seconds)
    {
        // The frame count is rounded: wait 1 gives 50 frames, while wait 0.01 gives 0.5, which
        // Math.Round takes to the even 0, so no frame runs; the loop also stops as soon as the
        // engine quits.
        for (int i = 0; i < Math.Round(seconds / FrameTime) && !Engine.quit; i++) Frame();
    }

    static void Frame()
    {
        Engine.Frame(FrameTime);
        Input.Clear();
    }

    static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    /// <summary>Runs one input line (see README); returns false for one it does not know.</summary>
    public static bool Run(string line)
    {
        string[] w = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0 || w[0].StartsWith("#")) return true;
        switch (w[0])
        {
            case "wait": Frames(F(w[1])); return true;
            case "down": case "move": case "up":
                Input.SetTouch(w[0] == "down" ? TouchPhase.Began : w[0] == "move" ? TouchPhase.Moved : TouchPhase.Ended, new Vector2(F(w[1]), F(w[2])));
                Frame();
                return true;
            case "key":
                Input.SetKey((KeyCode)Enum.Parse(typeof(KeyCode), w[1]));
                Frame();
                return true;
            case "click":
                Button b = GameObject.Find(w[1])?.GetComponent<Button>();
                if (b == null) Console.WriteLine("-- no button " + w[1]);
                else b.onClick.Invoke();
                return true;
            case "hit": case "apart":
                // hit Ball Brick1 1 2 begins contact at (1, 2); without the two numbers the first
                // object's position is used. Unlike touches and keys, hit, apart and click advance
                // no frame.
                GameObject a = GameObject.Find(w[1]), o = GameObject.Find(w[2]);
                if (a == null || o == null) Console.WriteLine("-- no object " + (a == null ? w[1] : w[2]));
                else if (w[0] == "apart") Engine.EndContact(a, o);
                else Engine.BeginContact(a, o, w.Length > 4 ? new Vector2(F(w[3]), F(w[4])) : (Vector2)a.transform.position);
                return true;
            case "show":
                foreach (Text t in UnityEngine.Object.FindObjectsOfType<Text>().Where(t => t.enabled && t.text != ""))
                    Console.WriteLine("   " + t.gameObject.name + ": " + t.text);
                foreach (Animator anim in UnityEngine.Object.FindObjectsOfType<Animator>().Where(x => x.triggers.LastOrDefault() == "popup"))
                    Console.WriteLine("   " + anim.gameObject.name + ": (popped up)");
                return true;
        }
        Console.WriteLine("-- unknown input: " + line);
        return false;
    }
}
