// Plays the engine's part: registers the Game and Menu scenes, built in code with the classes of src/,
// loads the first one and runs frames from a key script read on standard input.
using System;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

const int WallLayer = 8, EnemyLayer = 9;

Random.InitState(7);
SceneManager.sceneBuilders["Game"] = BuildGame;
SceneManager.sceneBuilders["Menu"] = BuildMenu;
SceneManager.LoadScene(args.Length > 0 ? args[0] : "Game");
EngineLoop.Step();

// One step a line: "50 W" holds W for 50 frames, "100" waits, "click NAME" clicks that button.
for (string line; (line = Console.ReadLine()) != null;)
{
    string[] words = line.Split('#')[0].Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0) continue;
    Input.heldKeys.Clear();
    if (words[0] == "click")
    {
        Object.FindObjectsOfType<Button>().First(b => b.name == words[1]).onClick.Invoke();
        EngineLoop.Step();
    }
    else
    {
        Input.heldKeys.UnionWith(words.Skip(1).Select(Enum.Parse<KeyCode>));
        for (int frame = 0; frame < int.Parse(words[0]); frame++) EngineLoop.Step();
    }
    Console.WriteLine($"> {string.Join(" ", words)}: {Show()}");
}

// What a player would see after the step.
static string Show()
{
    AudioClip[] sounds = Object.FindObjectsOfType<AudioSource>().SelectMany(source => source.playedClips).ToArray();
    foreach (AudioSource source in Object.FindObjectsOfType<AudioSource>()) source.playedClips.Clear();
    DoomCharacterController player = Object.FindObjectOfType<DoomCharacterController>();
    if (player != null)
    {
        Slider ammo = Object.FindObjectOfType<Weapon>().healthSlider;
        Vector3 forward = player.transform.forward;
        return $"[Game] time {Object.FindObjectOfType<GameTimer>().timerText.text}, health {player.healthText.text}, ammo {ammo.value}/{ammo.maxValue}, " +
            $"xp {player.GetComponent<PlayerStats>().experience}, at {player.transform.position} facing {Math.Round(Math.Atan2(forward.x, forward.z) * 180 / Math.PI)} deg, " +
            $"camera y {Camera.main.transform.localPosition.y:F2}, rooms {Object.FindObjectsOfType<SimpleLevelGenerator>().Length} around {GameObject.FindGameObjectWithTag("Ground").transform.position}, " +
            $"enemies {Object.FindObjectsOfType<Enemy>().Length}, bubbles {Object.FindObjectsOfType<BubbleVisual>().Length}, sounds [{string.Join(" ", sounds.Select(s => s?.name))}]";
    }
    GameObject panel = GameObject.FindGameObjectWithTag("Panel");
    Bubble bubble = Object.FindObjectOfType<Bubble>();
    return $"[Menu] selected {EventSystem.current.currentSelectedGameObject.name}, panel {(panel != null ? "open" : "closed")}, " +
        $"floating bubble at {Object.FindObjectOfType<BubbleFloating>().transform.position}, bubble {(bubble != null ? "at " + bubble.transform.position : "gone")}";
}

static void BuildGame()
{
    GridManager grid = new GameObject("GridManager").AddComponent<GridManager>();
    new GameObject("PathManager").AddComponent<PathManager>();

    GameObject player = new GameObject("Player") { tag = "Player" };
    player.AddComponent<Rigidbody>();
    player.AddComponent<BoxCollider>().size = new Vector3(1f, 2f, 1f);
    DoomCharacterController controller = player.AddComponent<DoomCharacterController>();
    controller.wallLayer = 1 << WallLayer;
    controller.healthText = new GameObject("HealthText").AddComponent<TextMeshProUGUI>();
    controller.audioSource = player.AddComponent<AudioSource>();
    controller.footstep1 = new AudioClip { name = "step1" };
    controller.footstep2 = new AudioClip { name = "step2" };
    player.AddComponent<PlayerStats>();

    GameObject camera = Child("Camera", player, new Vector3(0f, 0.8f, 0f));
    camera.tag = "MainCamera";
    camera.AddComponent<Camera>();
    Weapon weapon = camera.AddComponent<Weapon>();
    weapon.damage = 10;
    weapon.burstCount = 5;
    weapon.spawnPoint = Child("SpawnPoint", camera, new Vector3(0f, 0f, 0.6f)).transform;
    weapon.hitLayers = (1 << WallLayer) | (1 << EnemyLayer);
    weapon.healthSlider = new GameObject("AmmoSlider").AddComponent<Slider>();
    weapon.audioSource = camera.AddComponent<AudioSource>();
    weapon.shootSounds = new[] { new AudioClip { name = "shot" } };
    weapon.randomSounds = new[] { new AudioClip { name = "pop" }, new AudioClip { name = "blop" } };
    weapon.weaponAnimator = camera.AddComponent<Animator>();
    weapon.bubblePrefab = new GameObject("Bubble") { isPrefab = true };
    weapon.bubblePrefab.AddComponent<BubbleVisual>();

    GameObject wall = new GameObject("Wall") { isPrefab = true, layer = WallLayer };
    wall.AddComponent<BoxCollider>().size = new Vector3(1f, 4f, 1f);
    GameObject room = new GameObject("Room") { isPrefab = true };
    room.AddComponent<SimpleLevelGenerator>().wallPrefab = wall;
    DungeonManager dungeon = new GameObject("DungeonManager").AddComponent<DungeonManager>();
    dungeon.roomSize = 60;
    dungeon.levelGeneratorPrefab = room;
    dungeon.player = player.transform;
    dungeon.groundPlane = new GameObject("Ground") { tag = "Ground" };
    dungeon.startingRoomTexture = RoomImage((x, y) => (x == 12 || x == 47) && y > 12 && y < 24);
    dungeon.roomCatalogue = ScriptableObject.CreateInstance<RoomCatalogue>();
    dungeon.roomCatalogue.roomPatterns = new Func<int, int, bool>[]
    {
        (x, y) => y == 20 && x > 10 && x < 50,
        (x, y) => x == 40 && y > 8 && y < 52,
        (x, y) => x > 24 && x < 36 && y > 24 && y < 36,
    }.Select(walls => new RoomCatalogue.RoomPattern { baseTexture = RoomImage(walls) }).ToArray();

    EnemySpawner spawner = new GameObject("EnemySpawner").AddComponent<EnemySpawner>();
    spawner.player = player.transform;
    spawner.gridManager = grid;
    spawner.enemyPrefab1 = EnemyPrefab<Enemy>("Enemy", 30, 10, 10, 5);
    spawner.enemyPrefab2 = EnemyPrefab<Bob>("Bob", 20, 25, 20, 10);

    new GameObject("GameTimer").AddComponent<GameTimer>().timerText = new GameObject("TimerText").AddComponent<TextMeshProUGUI>();
}

// A 60x60 room: black border walls with a doorway in the middle of each side, and the inner walls given.
static Texture2D RoomImage(Func<int, int, bool> innerWall)
{
    Texture2D image = new Texture2D(60, 60);
    for (int x = 0; x < 60; x++)
        for (int y = 0; y < 60; y++)
        {
            bool border = (x == 0 || x == 59 || y == 0 || y == 59) && !(x > 26 && x < 33) && !(y > 26 && y < 33);
            if (border || innerWall(x, y)) image.SetPixel(x, y, Color.black);
        }
    return image;
}

static GameObject EnemyPrefab<T>(string name, int health, int damage, int experience, int healthGain) where T : Enemy, new()
{
    GameObject enemy = new GameObject(name) { isPrefab = true, layer = EnemyLayer };
    T stats = enemy.AddComponent<T>();
    (stats.maxHealth, stats.damage, stats.experiencePoints, stats.healthGain) = (health, damage, experience, healthGain);
    enemy.AddComponent<EnemyBehaviour>().drawDebugPath = false;
    enemy.AddComponent<BoxCollider>().size = new Vector3(1f, 2f, 1f);
    return enemy;
}

static GameObject Child(string name, GameObject parent, Vector3 localPosition)
{
    GameObject child = new GameObject(name);
    child.transform.parent = parent.transform;
    child.transform.localPosition = localPosition;
    return child;
}

static void BuildMenu()
{
    new GameObject("EventSystem").AddComponent<EventSystem>();
    PersistentSelectedButton menu = new GameObject("Menu").AddComponent<PersistentSelectedButton>();
    menu.buttons = new[] { "Play", "Options", "Quit" }.Select(name => MenuButton(name, null)).ToArray();
    menu.buttons[0].onClick.AddListener(() => SceneManager.LoadScene("Game"));

    GameObject panel = new GameObject("Panel") { tag = "Panel" };
    ClosePanel closer = new GameObject("Canvas").AddComponent<ClosePanel>();
    closer.panel = panel;
    closer.closeButton = MenuButton("Close", panel);

    BubbleFloating floating = new GameObject("FloatingBubble").AddComponent<BubbleFloating>();
    floating.DownPos = new GameObject("DownPos").transform;
    floating.UpPos = Child("UpPos", new GameObject("UpPosHolder"), new Vector3(0f, 2f, 0f)).transform;
    floating.moveSpeed = 2f;

    GameObject bubble = new GameObject("Bubble");
    Bubble bubbleScript = bubble.AddComponent<Bubble>();
    bubbleScript.rigidbodyBubble = bubble.AddComponent<Rigidbody>();
    bubbleScript.forcePulse = 1f;
    bubbleScript.cooldown = 300f;
}

static Button MenuButton(string name, GameObject parent)
{
    GameObject button = parent == null ? new GameObject(name) : Child(name, parent, Vector3.zero);
    Button component = button.AddComponent<Button>();
    component.colors = new ColorBlock { normalColor = Color.white, selectedColor = Color.yellow };
    return component;
}
