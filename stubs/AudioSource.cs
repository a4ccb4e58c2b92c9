// Stand-in for the Unity engine, written from this project's calls: no sound is played; the clips are kept, so a run can show them.
using System.Collections.Generic;

namespace UnityEngine;

public class AudioSource : Component
{
    public readonly List<AudioClip> playedClips = new List<AudioClip>();

    public void PlayOneShot(AudioClip clip) => playedClips.Add(clip);
}
