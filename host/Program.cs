// The start of Galaxie: plays the part of Unity's player (not Unity's code). It registers the scenes and
// prefabs, creates the GalaxieControl object, loads Saves, then reads commands from standard input.
using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static void Main(string[] args)
    {
        // With no argument the data folder is ".galaxie" under the user's profile folder; a first
        // argument replaces that path.
        Start(args.Length > 0 ? args[0] : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".galaxie"));
        Run(Console.In, Console.Out);
    }

    public static void Start(string dataPath)
    {
        // Reset clears the scene list, objects, resources, time and input, so it has to come
        // before Scenes.Register. Otherwise the scenes just registered would be wiped, and Start
        // could not be run again cleanly.
        Engine.Reset();
        Directory.CreateDirectory(dataPath);
        Application.persistentDataPath = dataPath;
        Screen.width = 800;
        Screen.height = 480;
        Scenes.Register();
        // The control object is built before any scene loads. Its Awake waits until the Build
        // ends, so it sees the music clips, version and fps set below.
        Engine.Build(() =>
        {
            GalaxieControl control = new GameObject("GalaxieControl", typeof(AudioSource)).AddComponent<GalaxieControl>();
            control.musics = new AudioClip[6];
            for (int i = 0; i < control.musics.Length; i++)
                control.musics[i] = new AudioClip { name = "music" + i };
            control.version = 37;
            control.fps = 60;
        });
        // Saves is the first scene that Register adds, so it loads as level 0.
        Engine.Load("Saves");
    }

    // One command a line, until the input ends or the game quits
    public static void Run(TextReader input, TextWriter output)
    {
        string line;
        // The quit flag is checked before reading, so a script that quits ends the loop without
        // consuming another input line.
        while (!Engine.quit && (line = input.ReadLine()) != null)
        {
            try
            {
                // Repeated spaces are dropped. A blank line gives no words, which Command reports
                // as an unknown command with nothing after the colon.
                Command(line.Split(' ', StringSplitOptions.RemoveEmptyEntries), output);
            }
            catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
            {
                // Bad numbers, missing words and key names that are not KeyCode members land here.
                // The line is reported and the next one is read; any other exception still
                // propagates.
                output.WriteLine("cannot read: " + line);
            }
        }
    }

    static void Command(string[] words, TextWriter output)
    {
        switch (words.Length == 0 ? "" : words[0])
        {
            case "frames":
                // "frames 30" runs 30 frames, or fewer if a script quits on the way. A count of
                // zero or less runs none.
                for (int i = int.Parse(words[1]); i > 0 && !Engine.quit; i--)
                    Engine.Step();
                break;
            case "hold":
            case "release":
                // The key name must match a KeyCode member exactly; for example "Space" works but
                // "space" throws an ArgumentException.
                Engine.SetKey(Enum.Parse<KeyCode>(words[1]), words[0] == "hold");
                break;
            case "touch":
                // Number parses with the invariant culture, so "0.5" reads the same whatever the
                // machine's locale is.
                Engine.SetTouch(new Vector2(Number(words[1]), Number(words[2])));
                break;
            case "untouch":
                Engine.SetTouch(null);
                break;
            case "tilt":
                // The Vector2 widens to SetTilt's Vector3, so the tilt's z is always 0.
                Engine.SetTilt(new Vector2(Number(words[1]), Number(words[2])));
                break;
            case "click":
                Button button = GameObject.Find(words[1])?.GetComponent<Button>();
                if (button == null)
                    output.WriteLine("no Button at " + words[1]);
                else if (button.interactable)
                    Handle(button.onClick.Invoke);
                break;
            case "toggle":
                Toggle toggle = GameObject.Find(words[1])?.GetComponent<Toggle>();
                if (toggle == null)
                    output.WriteLine("no Toggle at " + words[1]);
                else
                    Handle(() => toggle.isOn = !toggle.isOn);
                break;
            case "hit":
                Hit(words[1], output);
                break;
            case "show":
                Show(output);
                break;
            default:
                output.WriteLine("unknown command: " + string.Join(" ", words));
                break;
        }
    }

    // A handler's exception is logged and the commands go on, as in Unity's player
    static void Handle(Action handler)
    {
        try { handler(); }
        catch (Exception e) { Debug.LogException(e); }
    }

    static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

    // The character meets the object: trigger and collision Enter messages both ways.
    static void Hit(string name, TextWriter output)
    {
        GameObject character = GameObject.Find("Character");
        GameObject other = GameObject.Find(name);
        // Only the Character's presence is checked on that side; the named object must also carry
        // a Collider2D.
        if (character == null || other == null || other.collider2D == null)
        {
            output.WriteLine("no Character, or no object with a Collider2D named " + name);
            return;
        }
        // Both trigger messages are sent first, then both collision messages. Each Collision2D
        // carries the opposite object as its gameObject.
        character.SendMessage("OnTriggerEnter2D", other.collider2D);
        other.SendMessage("OnTriggerEnter2D", character.collider2D);
        character.SendMessage("OnCollisionEnter2D", new Collision2D(other));
        other.SendMessage("OnCollisionEnter2D", new Collision2D(character));
    }

    static void Show(TextWriter output)
    {
        output.WriteLine(Application.loadedLevelName);
        foreach (GameObject g in Engine.Objects)
        {
            // Objects that are inactive themselves or under an inactive parent are skipped.
            if (!g.activeInHierarchy)
                continue;
            foreach (Behaviour b in g.GetComponents<Behaviour>())
            {
                // The first matching arm wins, and components that show nothing fall through to
                // null. For example, a disabled Text prints nothing, a Slider prints "3/10", and a
                // Button appears only while it is not interactable.
                string shown = b switch
                {
                    Text t when t.enabled => t.text,
                    Slider s => s.value.ToString(CultureInfo.InvariantCulture) + "/" + s.maxValue.ToString(CultureInfo.InvariantCulture),
                    Toggle t => t.isOn ? "on" : "off",
                    Button x when !x.interactable => "not interactable",
                    Image i when i.enabled && i.sprite != null => i.sprite.name,
                    _ => null
                };
                if (shown != null)
                    output.WriteLine(PathOf(g.transform) + ": " + shown);
            }
        }
    }

    /// <summary>
    /// Builds paths such as "LevelCanvas/Timer", the same form GameObject.Find accepts, so a shown
    /// path can be given to click or toggle.
    /// </summary>
    static string PathOf(Transform t) => t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;
}
