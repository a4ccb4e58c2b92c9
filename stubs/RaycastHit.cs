// Stand-in for the Unity engine, written from this project's calls: what a cast hit.
namespace UnityEngine;

public struct RaycastHit
{
    public BoxCollider collider;
    public Vector3 point, normal;
    public float distance;
}
