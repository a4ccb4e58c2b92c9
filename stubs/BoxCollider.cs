// Stand-in for the Unity engine, written from this project's calls: an axis-aligned box, scaled with its object.
namespace UnityEngine;

public class BoxCollider : Component
{
    public Vector3 center;
    public Vector3 size = Vector3.one;

    internal Vector3 worldCenter => transform.position + Vector3.Scale(transform.lossyScale, center);
    internal Vector3 halfSize
    {
        get
        {
            Vector3 scaled = Vector3.Scale(transform.lossyScale, size);
            return new Vector3(System.MathF.Abs(scaled.x), System.MathF.Abs(scaled.y), System.MathF.Abs(scaled.z)) / 2f;
        }
    }

    internal bool Overlaps(BoxCollider other)
    {
        Vector3 gap = worldCenter - other.worldCenter, reach = halfSize + other.halfSize;
        return System.MathF.Abs(gap.x) < reach.x && System.MathF.Abs(gap.y) < reach.y && System.MathF.Abs(gap.z) < reach.z;
    }
}
