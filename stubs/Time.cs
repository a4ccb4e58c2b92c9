// Stand-in for the Unity engine, written from this project's calls: game time, in fixed steps so runs repeat.
namespace UnityEngine;

public static class Time
{
    public const float fixedDeltaTime = 0.02f;
    public const float deltaTime = fixedDeltaTime;
    public static float time => EngineLoop.frameCount * deltaTime;
}
