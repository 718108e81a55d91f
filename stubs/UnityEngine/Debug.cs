// Stand-in for the Unity engine (UnityEngine): Debug (prints at once), Application and Time.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) { Console.Out.WriteLine(Text(message)); }
        public static void LogError(object message) { Console.Out.WriteLine("[error] " + Text(message)); }
        // Pauses the editor; nothing in a player, like Unity's.
        public static void Break() { }
        static string Text(object message) { return message == null ? "Null" : message.ToString(); }
    }

    public static class Application
    {
        public static bool isPlaying { get { return true; } }
        public static bool isEditor { get { return false; } }
        // Set by Quit(); the host ends the run.
        public static bool quitRequested;
        public static void Quit() { quitRequested = true; }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; } = 0.02f;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float time { get { return (float)Engine.time; } }
        public static float timeScale { get; set; } = 1f;
    }
}
