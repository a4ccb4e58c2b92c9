// Stand-in for the Unity engine, written from this project's calls: position, rotation and scale in a parent hierarchy.
using System.Collections.Generic;

namespace UnityEngine;

public class Transform : Component
{
    public Vector3 localPosition;
    public Quaternion localRotation = Quaternion.identity;
    public Vector3 localScale = Vector3.one;
    private Transform parentTransform;
    internal readonly List<Transform> children = new List<Transform>();

    // Setting the parent keeps the world position and rotation, as in the engine.
    public Transform parent
    {
        get => parentTransform;
        set
        {
            Vector3 worldPosition = position;
            Quaternion worldRotation = rotation;
            parentTransform?.children.Remove(this);
            parentTransform = value;
            value?.children.Add(this);
            position = worldPosition;
            rotation = worldRotation;
        }
    }

    public int childCount => children.Count;

    // The scale of the whole chain, each axis on its own: rooms and walls are not rotated.
    internal Vector3 lossyScale => parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale);

    public Vector3 position
    {
        get => parent == null ? localPosition : parent.position + parent.rotation * Vector3.Scale(parent.lossyScale, localPosition);
        set
        {
            if (parent == null) { localPosition = value; return; }
            Vector3 scale = parent.lossyScale;
            Vector3 local = Quaternion.Inverse(parent.rotation) * (value - parent.position);
            localPosition = new Vector3(local.x / scale.x, local.y / scale.y, local.z / scale.z);
        }
    }

    public Quaternion rotation
    {
        get => parent == null ? localRotation : parent.rotation * localRotation;
        set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
    }

    public Vector3 forward => rotation * Vector3.forward;
    public Vector3 right => rotation * Vector3.right;

    // Turns around the object's own axes.
    public void Rotate(Vector3 eulers) => localRotation = localRotation * Quaternion.Euler(eulers.x, eulers.y, eulers.z);
    public void Rotate(float x, float y, float z) => Rotate(new Vector3(x, y, z));

    public void LookAt(Transform target)
    {
        Vector3 direction = target.position - position;
        if (direction != Vector3.zero) rotation = Quaternion.LookRotation(direction);
    }
}
