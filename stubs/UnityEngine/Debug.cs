// Stand-in for Unity's engine type Debug: the log goes to standard output with its level.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        private static readonly object gate = new object();

        public static void Log(object message) { Write("Log", message); }
        public static void LogWarning(object message) { Write("Warning", message); }
        public static void LogError(object message) { Write("Error", message); }
        /// <summary>One line: the exception and where it was thrown.</summary>
        public static void LogException(Exception exception)
        {
            string trace = exception.StackTrace ?? "";
            int end = trace.IndexOf('\n');
            Write("Exception", exception.GetType().Name + ": " + exception.Message + " " + (end < 0 ? trace : trace.Substring(0, end)).Trim());
        }

        private static void Write(string level, object message)
        {
            string text = message == null ? "Null" : message.ToString();
            lock (gate) Console.WriteLine("[" + level + "] " + text);
        }
    }
}
