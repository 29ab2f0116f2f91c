// Stand-in for the Unity engine: Application, Debug (messages go to the console and to
// Application.logMessageReceived), Input (a state the host sets) and HeaderAttribute.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum LogType { Error, Assert, Warning, Log, Exception }

    public static class Application
    {
        public static bool isBatchMode => false;
        public static bool isQuitting { get; private set; }
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public static event LogCallback logMessageReceived;

        public static void Quit() => isQuitting = true;

        internal static void Log(string message, LogType type, string stackTrace = "")
        {
            Console.WriteLine(type == LogType.Log ? message : type + ": " + message);
            logMessageReceived?.Invoke(message, stackTrace, type);
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Application.Log(message?.ToString(), LogType.Log);
        public static void LogWarning(object message) => Application.Log(message?.ToString(), LogType.Warning);
        public static void LogError(object message) => Application.Log(message?.ToString(), LogType.Error);
        public static void LogException(Exception e) => Application.Log(e.GetType().Name + ": " + e.Message, LogType.Exception, e.StackTrace);
    }

    public static class Input
    {
        /// <summary>
        /// Set by the host for the frame: the buttons held and the axes' movement.
        /// </summary>
        public static readonly HashSet<int> mouseButtonsHeld = new HashSet<int>();
        public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static bool GetMouseButton(int button) => mouseButtonsHeld.Contains(button);
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float v) ? v : 0f;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }
}
