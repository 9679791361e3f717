// The start: plays the engine's part for the scripts in src/. It builds the scene, runs frames and
// takes typed commands from standard input (see README), printing the game's state after each.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        // The invariant culture makes float.Parse accept "0.5" and makes positions print with a
        // dot on any machine.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        string data = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "runner-example");
        // CreateDirectory also returns a folder that already exists, so each run reuses the same
        // folders.
        Application.persistentDataPath = Directory.CreateDirectory(data).FullName;
        Application.temporaryCachePath = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "runner-example")).FullName;
        // These are set before Load because GameScene.Build sizes the canvas from them.
        Screen.width = 1080;
        Screen.height = 1920;
        Engine.RegisterScene(GameScene.Name, GameScene.Build);
        Engine.Load(GameScene.Name);
        Engine.Frame();
        // Status reads GameLogicScript.Instance with no null check, so Instance must be set once
        // the first frame has run.
        Status();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // Runs of spaces are dropped, so "frames  10" works and a blank line is skipped.
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            try { Run(words); }
            catch (Exception e) { Console.WriteLine("error: " + (e.InnerException ?? e).Message); }
            Status();
        }
    }

    static void Run(string[] words)
    {
        switch (words[0])
        {
            case "frames":
                Engine.Frames(int.Parse(words[1]));
                break;
            case "key":
                Engine.PressKey(words[1]);
                break;
            case "touch":
                // The phase name matches ignoring case, as in "touch 540 960 began".
                Engine.AddTouch(new Vector2(float.Parse(words[1]), float.Parse(words[2])), Enum.Parse<TouchPhase>(words[3], true));
                break;
            case "call":
                // The script type is looked up by name in the assembly that holds GameLogicScript,
                // and an unknown name throws.
                var script = UnityEngine.Object.FindObjectOfType(typeof(GameLogicScript).Assembly.GetType(words[1], true));
                if (script == null) throw new ArgumentException("no " + words[1] + " in the scene");
                (script.GetType().GetMethod(words[2]) ?? throw new ArgumentException("no method " + words[2])).Invoke(script, words.Skip(3).ToArray());
                break;
            case "show":
                // The words are joined again so that names with spaces work, as in "show Main
                // Camera".
                Show(string.Join(" ", words.Skip(1)));
                break;
            default:
                Console.WriteLine("commands: frames N | key up|down|space | touch X Y PHASE | call SCRIPT METHOD [ARG] | show NAME");
                break;
        }
    }

    static void Show(string name)
    {
        var o = Engine.Objects.FirstOrDefault(x => x.name == name);
        if (o == null) { Console.WriteLine(name + ": not in the scene"); return; }
        string line = name + ": active " + o.activeInHierarchy + ", position " + o.transform.position;
        var text = o.GetComponent<UnityEngine.UI.Text>();
        if (text != null) line += ", text \"" + text.text + "\"";
        var image = o.GetComponent<UnityEngine.UI.Image>();
        if (image != null) line += ", sprite " + image.sprite;
        var button = o.GetComponent<UnityEngine.UI.Button>();
        if (button != null) line += ", interactable " + button.interactable;
        Console.WriteLine(line);
    }

    static void Status()
    {
        var game = GameLogicScript.Instance;
        Console.WriteLine("score " + game.Score + ", gems " + game.Gems + ", best " + game.BestScore + ", played " + game.GamesPlayed
            + ", paused " + game.IsPaused + ", timeScale " + Time.timeScale);
    }
}
