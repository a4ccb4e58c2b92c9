// Stand-in for the Unity engine, written from this project's calls: a pair of whole numbers.
namespace UnityEngine;

public record struct Vector2Int(int x, int y)
{
    public static Vector2Int zero => new Vector2Int(0, 0);
    public static Vector2Int operator +(Vector2Int a, Vector2Int b) => new Vector2Int(a.x + b.x, a.y + b.y);
}
