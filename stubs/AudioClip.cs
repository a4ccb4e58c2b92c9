// Stand-in for the Unity engine, written from this project's calls: a sound, known by its name.
namespace UnityEngine;

public class AudioClip : Object
{
}
