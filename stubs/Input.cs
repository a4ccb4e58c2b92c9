// Stand-in for the Unity engine, written from this project's calls: the host sets the keys held in each frame.
using System.Collections.Generic;

namespace UnityEngine;

public static class Input
{
    public static readonly HashSet<KeyCode> heldKeys = new HashSet<KeyCode>();
    internal static readonly HashSet<KeyCode> lastHeldKeys = new HashSet<KeyCode>();

    public static bool GetKey(KeyCode key) => heldKeys.Contains(key);

    // True on the first frame a key is held.
    public static bool GetKeyDown(KeyCode key) => heldKeys.Contains(key) && !lastHeldKeys.Contains(key);

    // Raw axes in -1..1: Horizontal from A/D and the left/right arrows, Vertical from W/S and the up/down arrows.
    public static float GetAxis(string axisName) => axisName == "Horizontal"
        ? Axis(KeyCode.D, KeyCode.RightArrow) - Axis(KeyCode.A, KeyCode.LeftArrow)
        : Axis(KeyCode.W, KeyCode.UpArrow) - Axis(KeyCode.S, KeyCode.DownArrow);

    private static float Axis(KeyCode key, KeyCode arrow) => GetKey(key) || GetKey(arrow) ? 1f : 0f;
}
