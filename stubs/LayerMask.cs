// Stand-in for the Unity engine, written from this project's calls: a bit mask of layers.
namespace UnityEngine;

public struct LayerMask
{
    public int value;

    public static implicit operator int(LayerMask mask) => mask.value;
    public static implicit operator LayerMask(int value) => new LayerMask { value = value };
}
