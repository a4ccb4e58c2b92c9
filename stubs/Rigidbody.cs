// Stand-in for the Unity engine, written from this project's calls: a body that the physics step moves by its velocity.
namespace UnityEngine;

public class Rigidbody : Component
{
    public float mass = 1f;
    public Vector3 linearVelocity;
    public bool freezeRotation; // No rotation is simulated

    // Only impulses are applied: the velocity changes by force / mass at once.
    public void AddForce(Vector3 force, ForceMode mode) => linearVelocity += force / mass;
    public void MovePosition(Vector3 position) => transform.position = position;
}
