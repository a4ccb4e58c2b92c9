// Stand-in for the Unity engine, written from this project's calls: a script that the frame loop runs.
using System.Collections;

namespace UnityEngine;

public class MonoBehaviour : Component
{
    internal bool started;

    // Runs the coroutine up to its first yield at once.
    public void StartCoroutine(IEnumerator routine) => EngineLoop.Resume(this, routine);

    // Calls the named method of this behaviour after time seconds.
    public void Invoke(string methodName, float time) => EngineLoop.invokes.Add((this, methodName, Time.time + time));
}
