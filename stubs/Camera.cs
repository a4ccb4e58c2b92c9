// Stand-in for the Unity engine, written from this project's calls: a camera; nothing is rendered.
namespace UnityEngine;

public class Camera : Component
{
    // The first running camera tagged MainCamera.
    public static Camera main => System.Array.Find(FindObjectsOfType<Camera>(), camera => camera.CompareTag("MainCamera"));
}
