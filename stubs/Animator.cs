// Stand-in for the Unity engine, written from this project's calls: keeps the animation parameters; nothing is animated.
using System.Collections.Generic;

namespace UnityEngine;

public class Animator : Component
{
    private readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

    public void SetBool(string name, bool value) => bools[name] = value;
    public bool GetBool(string name) => bools.GetValueOrDefault(name);
}
