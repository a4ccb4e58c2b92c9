// Stand-in for the Unity engine, written from this project's calls: the base of every engine object.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public class Object
{
    public virtual string name { get; set; }
    internal bool destroyed;

    // A destroyed object compares equal to null, as in the engine.
    public static bool operator ==(Object a, Object b)
    {
        bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
        return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
    }

    public static bool operator !=(Object a, Object b) => !(a == b);
    public override bool Equals(object other) => other is Object o && this == o;
    public override int GetHashCode() => base.GetHashCode();

    // Takes effect at the end of the frame, or after t seconds.
    public static void Destroy(Object obj, float t = 0f)
    {
        if (obj is not null) EngineLoop.destroys.Add((obj, Time.time + t));
    }

    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation, Transform parent = null)
    {
        GameObject clone = EngineLoop.Clone(original);
        if (parent != null) clone.transform.parent = parent;
        clone.transform.position = position;
        clone.transform.rotation = rotation;
        return clone;
    }

    public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();

    // The components of type T on the running objects of the scene, in creation order.
    public static T[] FindObjectsOfType<T>() where T : Object
    {
        List<T> found = new List<T>();
        foreach (GameObject gameObject in EngineLoop.objects.ToArray())
            if (gameObject.isRunning) found.AddRange(gameObject.components.OfType<T>());
        return found.ToArray();
    }
}
