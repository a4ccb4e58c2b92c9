// Stand-in for the Unity engine, written from this project's calls: casts against box colliders and a plain physics step.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public static class Physics
{
    internal static HashSet<(BoxCollider, BoxCollider)> touching = new HashSet<(BoxCollider, BoxCollider)>();

    public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask) =>
        SphereCast(origin, 0f, direction, out hitInfo, maxDistance, layerMask);

    // The nearest box of the layer mask that the sphere meets along the ray, each box grown by the radius.
    public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
    {
        hitInfo = new RaycastHit { distance = float.MaxValue };
        Vector3 ray = direction.normalized;
        foreach (BoxCollider box in Object.FindObjectsOfType<BoxCollider>())
        {
            if ((layerMask & (1 << box.gameObject.layer)) == 0) continue;
            Vector3 centre = box.worldCenter, half = box.halfSize + Vector3.one * radius;
            float enter = float.MinValue, exit = float.MaxValue;
            int axis = 0;
            for (int i = 0; i < 3; i++)
            {
                float near = (centre[i] - half[i] - origin[i]) / ray[i], far = (centre[i] + half[i] - origin[i]) / ray[i];
                if (near > far) (near, far) = (far, near);
                if (near > enter) { enter = near; axis = i; }
                exit = System.MathF.Min(exit, far);
            }
            // A box that holds the origin is ignored, so is one behind it or out of reach.
            if (enter < 0f || enter > exit || enter > maxDistance || enter >= hitInfo.distance) continue;
            Vector3 normal = (axis == 0 ? Vector3.right : axis == 1 ? Vector3.up : Vector3.forward) * -System.MathF.Sign(ray[axis]);
            hitInfo = new RaycastHit { collider = box, distance = enter, normal = normal, point = origin + ray * enter - normal * radius };
        }
        return hitInfo.collider != null;
    }

    // Moves each body by its velocity (no gravity), then calls OnCollisionEnter on both objects
    // when a body's collider starts to touch another collider.
    internal static void Simulate()
    {
        foreach (Rigidbody body in Object.FindObjectsOfType<Rigidbody>())
            body.transform.position += body.linearVelocity * Time.fixedDeltaTime;

        BoxCollider[] colliders = Object.FindObjectsOfType<BoxCollider>();
        HashSet<(BoxCollider, BoxCollider)> nowTouching = new HashSet<(BoxCollider, BoxCollider)>();
        for (int i = 0; i < colliders.Length; i++)
        {
            if (colliders[i].GetComponent<Rigidbody>() == null) continue;
            for (int j = 0; j < colliders.Length; j++)
            {
                BoxCollider a = colliders[i], b = colliders[j];
                if (a.gameObject == b.gameObject || (j < i && b.GetComponent<Rigidbody>() != null) || !a.Overlaps(b)) continue;
                nowTouching.Add((a, b));
                if (touching.Contains((a, b))) continue;
                SendCollision(a.gameObject, b.gameObject);
                SendCollision(b.gameObject, a.gameObject);
            }
        }
        touching = nowTouching;
    }

    private static void SendCollision(GameObject target, GameObject other)
    {
        foreach (MonoBehaviour behaviour in target.components.OfType<MonoBehaviour>().ToArray())
            EngineLoop.Send(behaviour, "OnCollisionEnter", new Collision(other));
    }
}
