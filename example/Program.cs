// The host example: does the engine's part. It registers the scenes, loads one (CardScreen when no
// argument names one), runs a frame, then runs one command a line from standard input.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        Start(args.Length > 0 ? args[0] : "CardScreen");
        string line;
        while ((line = Console.ReadLine()) != null) Do(line);
    }

    public static void Start(string scene)
    {
        Scenes.Register();
        Screen.SetResolution(1080, 1920, true);
        Application.LoadLevel(scene);
        Engine.Frame();
    }

    /// <summary>Runs one command; each runs a frame but frames, show and screen.</summary>
    public static void Do(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        var numbers = words.Skip(1).Select(w => float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out var f) ? f : float.NaN).ToArray();
        bool valid = !numbers.Contains(float.NaN);
        switch (words.FirstOrDefault())
        {
            case "tap" when valid && numbers.Length == 2:
                Engine.Tap = new Vector2(numbers[0], numbers[1]);
                break;
            case "touch" when valid && (numbers.Length == 4 || numbers.Length == 8):
                Input.touches = numbers.Chunk(4).Select(n => new Touch
                {
                    position = new Vector2(n[0], n[1]),
                    deltaPosition = new Vector2(n[2], n[3]),
                    phase = TouchPhase.Moved
                }).ToArray();
                break;
            case "frames" when valid && numbers.Length == 1:
                for (int k = 0; k < numbers[0]; k++) Engine.Frame();
                return;
            case "screen" when words.Length == 1:
                foreach (var draw in Engine.Draws) Console.WriteLine(draw);
                return;
            default:
                Console.WriteLine("unknown command: " + line);
                return;
        }
        Engine.Frame();
    }
}

/// <summary>The scenes by the names that the scripts load, with blank placeholder textures.</summary>
public static class Scenes
{
    static Texture Blank(string name) => new Texture2D(128, 128) { name = name };

    public static void Register()
    {
        Engine.Scenes["CardScreen"] = () =>
        {
            var manager = new GameObject("CardScreenManager").AddComponent<CardScreenManager>();
            manager.AMlogoBG = Blank("AMlogoBG");
            manager.AMBtn1 = Blank("AMBtn1");
        };
        Engine.Scenes["LoadingScene"] = () => new GameObject("LoadingManager").AddComponent<LoadingManager>().Spinner = Blank("Spinner");
    }
}
