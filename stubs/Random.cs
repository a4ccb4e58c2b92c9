// Stand-in for the Unity engine, written from this project's calls: random numbers, seedable for repeatable runs.
namespace UnityEngine;

public static class Random
{
    private static System.Random generator = new System.Random();

    public static void InitState(int seed) => generator = new System.Random(seed);

    public static float value => (float)generator.NextDouble();
    public static float Range(float min, float max) => min + value * (max - min);
    public static int Range(int min, int max) => max > min ? generator.Next(min, max) : min;

    public static Vector3 insideUnitSphere
    {
        get
        {
            Vector3 point;
            do point = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
            while (point.magnitude > 1f);
            return point;
        }
    }
}
