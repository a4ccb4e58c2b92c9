// Stand-in for the Unity engine, written from this project's calls: a bar that shows a value.
namespace UnityEngine.UI;

public class Slider : Component
{
    public float maxValue = 1f;
    public float value;
}
