// Stand-in for Unity's Input, Screen, Time, Application, Resources and Debug. Not Unity's code;
// the host sets the input, the screen and persistentDataPath (see Engine).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode { A, D, S, W, I, M, Escape, LeftArrow, RightArrow, UpArrow }

    public struct Touch
    {
        public Vector2 position;
    }

    public static class Input
    {
        internal static HashSet<KeyCode> held = new HashSet<KeyCode>();
        internal static Vector2? touch;

        public static Vector3 acceleration { get; internal set; }
        public static int touchCount => touch == null ? 0 : 1;

        public static bool GetKey(KeyCode key) => held.Contains(key);
        /// <summary>
        /// The index is ignored and the one stored touch is returned, whereas Unity returns the
        /// touch at the given index.
        /// </summary>
        public static Touch GetTouch(int index) => new Touch { position = touch.Value };
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Screen
    {
        public static int width { get; set; }
        public static int height { get; set; }
        public static bool autorotateToLandscapeLeft { get; set; }
        public static bool autorotateToLandscapeRight { get; set; }
        public static int sleepTimeout { get; set; }
    }

    public static class Time
    {
        // The fixed step of every frame
        public static float deltaTime => 0.02f;
        public static float time { get; internal set; }
    }

    public static class Application
    {
        public static string persistentDataPath { get; set; }
        public static int targetFrameRate { get; set; }
        public static int loadedLevel { get; internal set; }
        public static string loadedLevelName { get; internal set; }

        // The scene loads at the end of the frame.
        public static void LoadLevel(string name) => Engine.pendingLoad = name;
        public static void LoadLevel(int index) => Engine.pendingLoad = Engine.scenes[index].name;
        public static void Quit() => Engine.quit = true;
    }

    public static class Resources
    {
        public static Object Load(string path) => Engine.resources.TryGetValue(path, out Object found) ? found : null;
    }

    public static class Debug
    {
        public static void LogError(object message) => Console.Error.WriteLine(message);
        /// <summary>
        /// Only the type name and message are written, with no stack trace, unlike Unity, which
        /// logs the whole exception.
        /// </summary>
        public static void LogException(Exception exception) => LogError(exception.GetType().Name + ": " + exception.Message);
    }
}
