// Stand-in for the Unity engine's text package, written from this project's calls: a UI text; nothing is drawn.
using UnityEngine;

namespace TMPro;

public class TextMeshProUGUI : Component
{
    public string text;
}
