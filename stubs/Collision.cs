// Stand-in for the Unity engine, written from this project's calls: the object a body touched.
namespace UnityEngine;

public class Collision
{
    public readonly GameObject gameObject;

    internal Collision(GameObject gameObject) { this.gameObject = gameObject; }
}
