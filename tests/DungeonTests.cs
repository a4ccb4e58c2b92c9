/*
 * Checks that DungeonManager streams a three-by-three block of 10-unit rooms around the player and
 * moves that block when the player enters the next room. MakeDungeon wires the manager to a
 * GridManager, a ground plane and a prefab room that carries a SimpleLevelGenerator and a wall
 * prefab. It also gives the manager a starting image and a one-pattern catalogue. Each test steps
 * frames and then reads the scene's rooms, its wall boxes, the grid's nodes and the ground's
 * position.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class DungeonTests : EngineTest
{
    /// <summary>
    /// The ground starts at y = -1, and the first test expects that height to be kept when the
    /// ground follows the player.
    /// </summary>
    private DungeonManager MakeDungeon(Transform player)
    {
        DungeonManager dungeon = Make("DungeonManager").AddComponent<DungeonManager>();
        GridManager grid = Make("GridManager").AddComponent<GridManager>();
        dungeon.roomSize = 10;
        dungeon.player = player;
        dungeon.groundPlane = Make("Ground", new Vector3(0f, -1f, 0f));
        dungeon.levelGeneratorPrefab = new GameObject("Room") { isPrefab = true };
        dungeon.levelGeneratorPrefab.AddComponent<SimpleLevelGenerator>().wallPrefab = WallPrefab();
        // One wall in the starting room's corner, two in the others'.
        string[] rows = Enumerable.Repeat("..........", 10).ToArray();
        // rows[0] is the image's bottom row, so this wall sits at pixel (0, 0), which the first
        // test finds at world (-5, -5) in the room centred on the origin.
        rows[0] = "#.........";
        dungeon.startingRoomTexture = Image(rows);
        // Image copies the rows into pixels when it is called, so this second wall, at the
        // top-right pixel, reaches the catalogue pattern only and the starting texture keeps one
        // wall.
        rows[9] = ".........#";
        dungeon.roomCatalogue = ScriptableObject.CreateInstance<RoomCatalogue>();
        dungeon.roomCatalogue.roomPatterns = new[] { new RoomCatalogue.RoomPattern { baseTexture = Image(rows) } };
        return dungeon;
    }

    /// <summary>
    /// The player and the ground here carry no box, so this counts wall boxes only.
    /// </summary>
    private static int Walls() => Object.FindObjectsOfType<BoxCollider>().Length;

    [Fact]
    public void Streaming_BuildsTheBlockAroundThePlayer_AndFollowsItIntoTheNextRoom()
    {
        Transform player = Make("Player").transform;
        DungeonManager dungeon = MakeDungeon(player);
        GridManager grid = Object.FindObjectOfType<GridManager>();
        Run(1);

        // Nine rooms: the player's room and its eight neighbours.
        Assert.Equal(9, Object.FindObjectsOfType<SimpleLevelGenerator>().Length);
        // 17 boxes: the starting room's one wall plus two in each of the eight catalogue rooms.
        Assert.Equal(1 + 8 * 2, Walls());
        Assert.False(grid.GetNodeFromWorldPosition(new Vector3(-5f, 0f, -5f)).walkable);
        Assert.True(grid.GetNodeFromWorldPosition(Vector3.zero).walkable);
        // With rooms centred on -10, 0 and 10, the grid runs from -15 to 14 on each axis, so (-15,
        // 14) is a corner cell and x = 16 lies outside.
        Assert.NotNull(grid.GetNodeFromWorldPosition(new Vector3(-15f, 0f, 14f)));
        Assert.Null(grid.GetNodeFromWorldPosition(new Vector3(16f, 0f, 0f)));

        // x = 8 is inside the room centred on x = 10, which covers 5 to 14.
        player.position = new Vector3(8f, 0f, 0f);
        Run(2);
        Vector3[] rooms = Object.FindObjectsOfType<SimpleLevelGenerator>().Select(room => room.transform.position).ToArray();
        Assert.Equal(9, rooms.Length);
        // The block now centres on (10, 0), with rooms at x 0, 10 and 20, so (20, 10) is a new
        // corner and the column at x = -10 is gone.
        Assert.Contains(new Vector3(20f, 0f, 10f), rooms);
        Assert.DoesNotContain(rooms, position => position.x < 0f);
        // Still 17: the room at the origin keeps its single wall, and the removed column takes its
        // walls with it.
        Assert.Equal(1 + 8 * 2, Walls());
        Assert.Null(grid.GetNodeFromWorldPosition(new Vector3(-10f, 0f, 0f)));
        // The grid now spans x from -5 to 24.
        Assert.NotNull(grid.GetNodeFromWorldPosition(new Vector3(24f, 0f, 0f)));
        // The ground moves to the centre of the player's room and keeps its y of -1.
        Assert.Equal(new Vector3(10f, -1f, 0f), dungeon.groundPlane.transform.position);
    }

    [Fact]
    public void Streaming_WithoutACatalogue_LogsAndBuildsNothing()
    {
        // The catalogue is cleared before any frame runs.
        MakeDungeon(Make("Player").transform).roomCatalogue = null;
        Run(1);
        Assert.Contains("RoomCatalogue not assigned", log.ToString());
        // Not even the starting room, which has its own texture, is built.
        Assert.Empty(Object.FindObjectsOfType<SimpleLevelGenerator>());
    }
}
