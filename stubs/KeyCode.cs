// Stand-in for the Unity engine, written from this project's calls: the keys the scripts read.
namespace UnityEngine;

public enum KeyCode { W, A, S, D, Z, Space, Escape, UpArrow, DownArrow, LeftArrow, RightArrow }
