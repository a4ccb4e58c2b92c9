using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts each test on an empty scene, with a fixed seed and the log kept, and runs frames.
public abstract class EngineTest
{
    protected readonly StringWriter log = new StringWriter();

    protected EngineTest()
    {
        EngineLoop.Reset();
        UnityEngine.Random.InitState(1);
        Console.SetOut(log);
    }

    protected static void Run(int frames, params KeyCode[] keys)
    {
        Input.heldKeys.Clear();
        Input.heldKeys.UnionWith(keys);
        for (int i = 0; i < frames; i++) EngineLoop.Step();
    }

    protected static GameObject Make(string name, Vector3 position = default, GameObject parent = null)
    {
        GameObject gameObject = new GameObject(name);
        if (parent != null) gameObject.transform.parent = parent.transform;
        gameObject.transform.position = position;
        return gameObject;
    }

    // The player as the Game scene builds it: tag, body, box, controller, camera child and stats.
    protected static DoomCharacterController MakePlayer(Vector3 position = default)
    {
        GameObject player = Make("Player", position);
        player.tag = "Player";
        player.AddComponent<Rigidbody>();
        player.AddComponent<BoxCollider>().size = new Vector3(1f, 2f, 1f);
        player.AddComponent<PlayerStats>();
        DoomCharacterController controller = player.AddComponent<DoomCharacterController>();
        controller.wallLayer = 1 << 8;
        controller.audioSource = player.AddComponent<AudioSource>();
        controller.footstep1 = controller.footstep2 = new AudioClip { name = "step" };
        controller.healthText = Make("HealthText").AddComponent<TMPro.TextMeshProUGUI>();
        Make("Camera", position + new Vector3(0f, 0.8f, 0f), player).AddComponent<Camera>();
        return controller;
    }

    // A room image from rows, the first row at the bottom (image y is world z): '#' is a wall.
    protected static Texture2D Image(params string[] rows)
    {
        Texture2D image = new Texture2D(rows[0].Length, rows.Length);
        for (int y = 0; y < rows.Length; y++)
            for (int x = 0; x < rows[y].Length; x++)
                if (rows[y][x] == '#') image.SetPixel(x, y, Color.black);
        return image;
    }

    protected static GameObject WallPrefab()
    {
        GameObject wall = new GameObject("Wall") { isPrefab = true, layer = 8 };
        wall.AddComponent<BoxCollider>().size = new Vector3(1f, 4f, 1f);
        return wall;
    }

    // A room centred on the origin, laid out by SimpleLevelGenerator into a grid, with a PathManager.
    protected static GridManager MakeRoom(Texture2D image)
    {
        GridManager grid = Make("GridManager").AddComponent<GridManager>();
        Make("PathManager").AddComponent<PathManager>();
        SimpleLevelGenerator generator = Make("Room").AddComponent<SimpleLevelGenerator>();
        (generator.levelImage, generator.wallPrefab, generator.gridManager) = (image, WallPrefab(), grid);
        return grid;
    }
}
