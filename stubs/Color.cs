// Stand-in for the Unity engine, written from this project's calls: an RGBA colour.
namespace UnityEngine;

public record struct Color(float r, float g, float b, float a = 1f)
{
    public static Color black => new Color(0, 0, 0);
    public static Color white => new Color(1, 1, 1);
    public static Color red => new Color(1, 0, 0);
    public static Color green => new Color(0, 1, 0);
    public static Color yellow => new Color(1, 0.92f, 0.016f);
}
