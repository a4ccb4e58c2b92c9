// Stand-in for the Unity engine, written from this project's calls: scenes are built in code by the builders the host registers.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement;

public static class SceneManager
{
    // The stand-in for the build's scene list: a builder for each scene name.
    public static readonly Dictionary<string, Action> sceneBuilders = new Dictionary<string, Action>();

    // At the end of the frame every object of the running scene is unloaded and the named scene is built.
    public static void LoadScene(string sceneName) => EngineLoop.pendingScene = sceneName;
}
