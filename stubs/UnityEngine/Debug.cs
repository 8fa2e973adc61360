// Stand-in for UnityEngine.Debug: the log, kept in Messages and echoed to the console.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Debug
    {
        /// <summary>Every message logged since the last reset, as "Log: ...", "Warning: ...", "Error: ...", "Exception: ...".</summary>
        public static readonly List<string> Messages = new List<string>();
        /// <summary>Whether each message is also written to the console.</summary>
        public static bool Echo = true;

        static void Write(string kind, object message)
        {
            string line = kind + ": " + message;
            Messages.Add(line);
            if (Echo) Console.WriteLine(line);
        }

        public static void Log(object message) { Write("Log", message); }
        public static void Log(object message, Object context) { Write("Log", message); }
        public static void LogWarning(object message) { Write("Warning", message); }
        public static void LogWarning(object message, Object context) { Write("Warning", message); }
        public static void LogError(object message) { Write("Error", message); }
        public static void LogError(object message, Object context) { Write("Error", message); }
        public static void LogException(Exception exception) { Write("Exception", exception); }
        public static void Assert(bool condition) { if (!condition) Write("Error", "Assertion failed"); }
        public static void Assert(bool condition, object message) { if (!condition) Write("Error", "Assertion failed: " + message); }
        public static void DrawLine(Vector3 start, Vector3 end) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
    }
}
