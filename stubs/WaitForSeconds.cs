// Stand-in for the Unity engine, written from this project's calls: a coroutine's wait in game time.
namespace UnityEngine;

public class WaitForSeconds
{
    internal readonly float seconds;

    public WaitForSeconds(float seconds) { this.seconds = seconds; }
}
