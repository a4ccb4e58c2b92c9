// Stand-in for the Unity engine, written from this project's calls: a scene object and its components.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public class GameObject : Object
{
    public string tag = "Untagged";
    public int layer;
    public bool activeSelf = true;
    public bool isPrefab; // Set by the host: a prefab stays out of the frame loop, its clones run
    public readonly Transform transform;
    internal readonly List<Component> components = new List<Component>();

    public GameObject(string name)
    {
        this.name = name;
        transform = AddComponent<Transform>();
        EngineLoop.objects.Add(this);
    }

    internal bool isRunning => !destroyed && activeSelf && (transform.parent is null ? !isPrefab : transform.parent.gameObject.isRunning);

    public void SetActive(bool value) => activeSelf = value;
    public bool CompareTag(string value) => tag == value;

    public T AddComponent<T>() where T : Component, new() => (T)AddComponent(new T());

    internal Component AddComponent(Component component)
    {
        component.gameObject = this;
        components.Add(component);
        return component;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    public static GameObject FindGameObjectWithTag(string tag) =>
        EngineLoop.objects.FirstOrDefault(o => o.isRunning && o.tag == tag);
}
