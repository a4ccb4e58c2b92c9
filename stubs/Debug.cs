// Stand-in for the Unity engine, written from this project's calls: logs print to standard output; no renderer draws lines.
namespace UnityEngine;

public static class Debug
{
    public static void Log(object message) => System.Console.WriteLine(message);
    public static void LogWarning(object message) => System.Console.WriteLine("Warning: " + message);
    public static void LogError(object message) => System.Console.WriteLine("Error: " + message);
    public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration = 0f) { }
}
