using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game through the host, as its start does, in a folder of its own
public abstract class Game : IDisposable
{
    /// <summary>
    /// Each test gets a fresh folder, so saves from one test never reach another.
    /// </summary>
    protected readonly string data = Directory.CreateTempSubdirectory("galaxie").FullName;

    protected Game() => Program.Start(data);

    public void Dispose() => Directory.Delete(data, true);

    /// <summary>
    /// A static singleton shared by every test, which is why the assembly turns off parallel runs.
    /// </summary>
    protected static GalaxieControl control => GalaxieControl.galaxieControl;

    // Runs the host's commands and returns what they print
    protected static string Run(params string[] commands)
    {
        var output = new StringWriter();
        // One command per line of input.
        Program.Run(new StringReader(string.Join("\n", commands)), output);
        return output.ToString();
    }

    protected static T Find<T>(string path) => GameObject.Find(path).GetComponent<T>();
    protected static string Text(string path) => Find<Text>(path).text;
    protected static int Count(string name) => Engine.Objects.Count(g => g.name == name);

    protected static void Near(float x, float y, Vector3 actual)
    {
        // Compared to 2 decimal places.
        Assert.Equal(x, actual.x, 2);
        Assert.Equal(y, actual.y, 2);
    }

    // Slot 1 chosen when still on Saves, then the scene loaded and started
    protected static void Open(string scene)
    {
        if (Application.loadedLevelName == "Saves")
            Run("click Slot1", "frames 1");
        Application.LoadLevel(scene);
        Run("frames 2");
    }

    // The level loaded and its Ready countdown over
    protected static Character Play(int level)
    {
        Open("Level" + level);
        // 80 frames cover the ready countdown's 1.5 s (75 frames at 0.02 s) with 5 frames to
        // spare.
        Run("frames 80");
        return Find<Character>("Character");
    }

    // A prefab death effect, as enemies and shots hold
    protected static Transform Effect()
    {
        Transform effect = null;
        Engine.Prefabs(() => effect = new GameObject("Effect", typeof(ParticleSystem), typeof(Particles)).transform);
        return effect;
    }

    protected static GameObject Place(string name, string tag, float x, float y, params Type[] components)
    {
        GameObject placed = new GameObject(name, components) { tag = tag };
        placed.transform.position = new Vector3(x, y, 0);
        return placed;
    }
}
