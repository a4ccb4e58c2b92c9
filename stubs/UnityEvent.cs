// Stand-in for the Unity engine, written from this project's calls: an event that calls its listeners.
using System;

namespace UnityEngine.Events;

public class UnityEvent
{
    private Action listeners;

    public void AddListener(Action call) => listeners += call;
    public void Invoke() => listeners?.Invoke();
}
