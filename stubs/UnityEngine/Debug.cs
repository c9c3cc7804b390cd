// stand-in for the Unity engine (written for this project, not the engine): Debug
using System;

namespace UnityEngine
{
    /// <summary>logs to the console</summary>
    public static class Debug
    {
        public static void Log(object message) => Console.Out.WriteLine(message);

        public static void LogError(object message) => Console.Out.WriteLine("Error: " + message);
    }
}
