// Stand-in for the Unity engine, written from this project's calls: a data asset.
namespace UnityEngine;

public class ScriptableObject : Object
{
    public static T CreateInstance<T>() where T : ScriptableObject, new() => new T();
}
