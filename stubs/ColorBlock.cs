// Stand-in for the Unity engine, written from this project's calls: a button's colours.
namespace UnityEngine.UI;

public struct ColorBlock
{
    public Color normalColor, selectedColor;
}
