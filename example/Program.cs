// The host example: does the engine's part. It registers the scenes, loads one (CardScreen when no
// argument names one), runs a frame, then runs one command a line from standard input.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Vuforia;

public static class Program
{
    public static void Main(string[] args)
    {
        Start(args.Length > 0 ? args[0] : "CardScreen");
        // ReadLine gives null at the end of input, which ends the program.
        string line;
        while ((line = Console.ReadLine()) != null) Do(line);
    }

    /// <summary>
    /// Can run again: Register only overwrites the same entries, and LoadLevel just marks the scene
    /// pending, so the Frame call builds it and runs its first Awake, Start, Update and OnGUI.
    /// </summary>
    public static void Start(string scene)
    {
        Scenes.Register();
        // Taps in the tests, such as 540 850, assume this portrait size; each Start restores it
        // after a test changes it.
        Screen.SetResolution(1080, 1920, true);
        Application.LoadLevel(scene);
        Engine.Frame();
    }

    /// <summary>Runs one command; each runs a frame but frames, show and screen.</summary>
    public static void Do(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // A word that fails to parse becomes NaN, so 'tap 10 x' gives [10, NaN]; named commands
        // such as press also get NaN here but never check it.
        var numbers = words.Skip(1).Select(w => float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out var f) ? f : float.NaN).ToArray();
        // Contains uses float.Equals, which counts NaN as equal to NaN, so this catches a failed
        // parse even though NaN == NaN is false.
        bool valid = !numbers.Contains(float.NaN);
        // A blank line gives null here and, like a wrong count of words or numbers, falls to the
        // unknown-command branch.
        switch (words.FirstOrDefault())
        {
            case "tap" when valid && numbers.Length == 2:
                // Lasts only for the frame run below: GUI buttons test it while drawing, and Frame
                // clears it at the end.
                Engine.Tap = new Vector2(numbers[0], numbers[1]);
                break;
            case "touch" when valid && (numbers.Length == 4 || numbers.Length == 8):
                // Each four numbers make one touch as x, y, dx, dy; 'touch 100 100 30 0' is one
                // finger at (100, 100) moved 30 to the right.
                Input.touches = numbers.Chunk(4).Select(n => new Touch
                {
                    position = new Vector2(n[0], n[1]),
                    deltaPosition = new Vector2(n[2], n[3]),
                    phase = TouchPhase.Moved
                }).ToArray();
                break;
            case "press" when words.Length == 2:
                VirtualButtonAbstractBehaviour.Press(words[1]);
                break;
            case "found" when words.Length == 2:
                TrackableBehaviour.SetStatus(words[1], TrackableBehaviour.Status.TRACKED);
                break;
            case "lost" when words.Length == 2:
                TrackableBehaviour.SetStatus(words[1], TrackableBehaviour.Status.NOT_FOUND);
                break;
            // show, frames and screen return without the extra frame, so inspecting does not
            // advance the scene.
            case "show" when words.Length == 2:
                Show(GameObject.Find(words[1]), words[1]);
                return;
            case "frames" when valid && numbers.Length == 1:
                // The count is a float: 'frames 2.5' runs three frames (k = 0, 1, 2), and zero or
                // a negative count runs none.
                for (int k = 0; k < numbers[0]; k++) Engine.Frame();
                return;
            case "screen" when words.Length == 1:
                foreach (var draw in Engine.Draws) Console.WriteLine(draw);
                return;
            default:
                Console.WriteLine("unknown command: " + line);
                return;
        }
        // Runs after the input is set, so this frame's Update and OnGUI see it.
        Engine.Frame();
    }

    static void Show(GameObject shown, string name)
    {
        if (shown == null)
        {
            Console.WriteLine("no object named " + name);
            return;
        }
        var t = shown.transform;
        // Audio and animation parts appear only for objects that have those components; 'none'
        // means no clip has been played on it.
        Console.WriteLine(name + ": position " + t.localPosition + " rotation " + t.localRotation + " scale " + t.localScale
            + (shown.GetComponent<AudioSource>() is AudioSource audio ? (audio.isPlaying ? " audio playing" : " audio stopped") : "")
            + (shown.GetComponent<Animation>() is Animation animation ? " animation " + (animation.clip ?? "none") : ""));
    }
}

/// <summary>The scenes by the names that the scripts load, with blank placeholder textures.</summary>
public static class Scenes
{
    /// <summary>
    /// Named so that a draw of it shows that name in the screen output.
    /// </summary>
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
        Engine.Scenes["U5-VirtualButtons"] = VirtualButtons;
        // Reads photolist.txt beside the executable when the scene is built, so a missing file
        // throws during that frame.
        Engine.Scenes["PhotoList"] = () => new GameObject("getmytxtdata").AddComponent<getmytxtdata>().asset =
            new TextAsset(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "photolist.txt")));
        Engine.Scenes["PhotoListPHP"] = () => new GameObject("getmyphpdata").AddComponent<getmyphpdata>();
    }

    // Each page's characters, pages 1 to 6.
    static readonly string[][] characters =
    {
        new[] { "Boy_Standard_pose" },
        new[] { "Robot_Standard_pose", "Boy_Yeah" },
        new[] { "Cat_Standard_pose" },
        new[] { "Chameleon_Standard_pose", "Boy_Thinking" },
        new[] { "Bird_Flying", "Hippo_Standard_pose" },
        new[] { "Bird_Standard_pose", "Cat_left_right" },
    };

    /// <summary>The AR camera with the selfie menu, and six image targets t1..t6.</summary>
    static void VirtualButtons()
    {
        var menu = new GameObject("ARCamera").AddComponent<SelfieMenuManager>();
        menu.iconRotate = Blank("iconRotate");
        menu.iconCam = Blank("iconCam");
        menu.iconMenu0 = Blank("iconMenu0");
        menu.iconMenu1 = Blank("iconMenu1");
        menu.iconMenu2 = Blank("iconMenu2");
        // Target n is named tn, the names DefaultTrackableEventHandler sets flags for; its buttons
        // are vbn1 to vbn3, so target 2 has vb21, vb22 and vb23.
        for (int n = 1; n <= 6; n++)
        {
            var target = new GameObject("ImageTarget" + n);
            target.AddComponent<TrackableBehaviour>().TrackableName = "t" + n;
            target.AddComponent<DefaultTrackableEventHandler>();
            target.AddComponent<VirtualButtonEventHandler>();
            for (int b = 1; b <= 3; b++)
                Child(target, "vb" + n + b).AddComponent<VirtualButtonBehaviour>().VirtualButtonName = "vb" + n + b;
            Child(target, "D" + n);
            foreach (var audio in new[] { "e" + n + "1", "e" + n + "2", "e" + n + "3", "t" + n + "1" })
                Child(target, audio).AddComponent<AudioSource>();
            foreach (var name in characters[n - 1])
            {
                var character = Child(target, name);
                character.AddComponent<Animation>();
                character.AddComponent<fingeroll>();
            }
        }
    }

    static GameObject Child(GameObject parent, string name)
    {
        var child = new GameObject(name);
        child.transform.parent = parent.transform;
        return child;
    }
}
