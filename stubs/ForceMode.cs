// Stand-in for the Unity engine, written from this project's calls: how a force is applied.
namespace UnityEngine;

public enum ForceMode { Impulse }
