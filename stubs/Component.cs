// Stand-in for the Unity engine, written from this project's calls: a part of a GameObject.
namespace UnityEngine;

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public override string name { get => gameObject.name; set => gameObject.name = value; }
    public Transform transform => gameObject.transform;
    public bool CompareTag(string value) => gameObject.CompareTag(value);
    public T GetComponent<T>() => gameObject.GetComponent<T>();

    // This object first, then its active children, depth first.
    public T GetComponentInChildren<T>()
    {
        T found = GetComponent<T>();
        foreach (Transform child in transform.children)
            if (found == null && child.gameObject.activeSelf) found = child.GetComponentInChildren<T>();
        return found;
    }

    // This object first, then its parents.
    public T GetComponentInParent<T>()
    {
        T found = GetComponent<T>();
        return found == null && transform.parent != null ? transform.parent.GetComponentInParent<T>() : found;
    }
}
