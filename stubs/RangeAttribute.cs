// Stand-in for the Unity engine, written from this project's calls: an inspector slider's bounds.
namespace UnityEngine;

public class RangeAttribute : System.Attribute
{
    public RangeAttribute(float min, float max) { }
}
