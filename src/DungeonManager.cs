using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Keeps a 3x3 block of rooms around the player's closest room, building new ones and destroying
/// ones that fall outside.
/// </summary>
public class DungeonManager : MonoBehaviour
{
    [Header("Room Settings")]
    public int roomSize = 60; // The size of each room
    [Header("Prefabs & References")]
    public GameObject levelGeneratorPrefab; // Reference to the SimpleLevelGenerator prefab

    public Transform player;        // Player’s transform
    public GameObject groundPlane;  // Large ground plane

    // Store active rooms and their coordinates
    private Dictionary<Vector2Int, SimpleLevelGenerator> activeRooms = new Dictionary<Vector2Int, SimpleLevelGenerator>();
    private SimpleLevelGenerator currentActiveRoom;
    public RoomCatalogue roomCatalogue;

    [Header("Starting Room")]
    public Texture2D startingRoomTexture; // Texture for the starting room
    private Vector2Int currentRoomCoords;

    private void Start()
    {
        // Initialize the starting room at position (0, 0)
        currentRoomCoords = Vector2Int.zero;
        GenerateRoom(currentRoomCoords);
        // GenerateRoom above adds (0,0) first, so the loop skips it and builds only the eight
        // neighbours.
        UpdateRoomsAroundCurrent();
        UpdateGroundPlanePosition();
    }

    private void Update()
    {
        // Track the current active room based on player's position
        UpdateActiveRoom();
    }

    private void UpdateActiveRoom()
    {
        // Find the closest room to the player's position
        float closestDistance = float.MaxValue;
        SimpleLevelGenerator closestRoom = null;

        // Use the dictionary's values to check proximity to the player
        foreach (var room in activeRooms.Values)
        {
            // Picks the room whose origin is closest; this is not a test of which room's bounds
            // contain the player.
            float distance = Vector3.Distance(room.transform.position, player.position);

            if (distance < closestDistance)
            {
                closestDistance = distance;
                closestRoom = room;
            }
        }

        // If the closest room is different from the current active room, update it
        if (closestRoom != currentActiveRoom)
        {
            currentActiveRoom = closestRoom;
            // currentActiveRoom is always non-null here when activeRooms has entries, since any
            // room beats float.MaxValue.
            currentRoomCoords = GetRoomCoords(currentActiveRoom.transform.position);

            // Update rooms based on the new current room
            UpdateRoomsAroundCurrent();
            UpdateGroundPlanePosition();
        }
    }

    // Update rooms in the 3x3 grid around the current room
    private void UpdateRoomsAroundCurrent()
    {
        // Track the coordinates of rooms we want to keep alive
        HashSet<Vector2Int> roomsToKeepAlive = new HashSet<Vector2Int>();

        // Generate the 3x3 grid of rooms around the current room
        for (int x = -1; x <= 1; x++)
        {
            for (int z = -1; z <= 1; z++)
            {
                Vector2Int roomCoords = currentRoomCoords + new Vector2Int(x, z);
                // Keys are grid coordinates, not world positions; each step is roomSize world
                // units.
                roomsToKeepAlive.Add(roomCoords);

                // If the room doesn't exist, generate it
                if (!activeRooms.ContainsKey(roomCoords))
                {
                    GenerateRoom(roomCoords);
                }
            }
        }

        // Destroy rooms that are no longer within the active 3x3 grid
        List<Vector2Int> roomsToDestroy = new List<Vector2Int>();
        // Keys are collected first and removed afterwards because a Dictionary cannot be changed
        // while it is being enumerated.
        foreach (var kvp in activeRooms)
        {
            // If the room coordinates are not in the roomsToKeepAlive set, mark it for destruction
            if (!roomsToKeepAlive.Contains(kvp.Key))
            {
                roomsToDestroy.Add(kvp.Key);
            }
        }

        // Destroy marked rooms
        foreach (var coords in roomsToDestroy)
        {
            DestroyRoom(coords);
        }
    }

    private void GenerateRoom(Vector2Int coords)
    {
        if (roomCatalogue == null)
        {
            Debug.LogError("RoomCatalogue not assigned! Cannot generate room.");
            return;
        }

        // Calculate the position based on room coordinates and size
        Vector3 roomPosition = new Vector3(coords.x * roomSize, 0f, coords.y * roomSize);

        // Determine which texture to use:
        // If it's the starting room (coords 0,0) and there's a startingRoomTexture, use that.
        // Otherwise pick a random texture from the catalogue.
        Texture2D chosenTexture;
        // Only (0,0) uses the fixed starting texture; if it is missing, the start room is random
        // as well.
        if (coords == Vector2Int.zero && startingRoomTexture != null)
        {
            chosenTexture = startingRoomTexture;
        }
        else
        {
            chosenTexture = GetRandomTextureFromCatalogue();
        }

        if (chosenTexture == null)
        {
            Debug.LogError("Failed to pick a texture for room at " + coords);
            // A failed room is not added to activeRooms, so it is tried again on the next grid
            // update.
            return;
        }

        // Instantiate the room prefab with the SimpleLevelGenerator
        GameObject roomObj = Instantiate(levelGeneratorPrefab, roomPosition, Quaternion.identity);
        SimpleLevelGenerator roomGenerator = roomObj.GetComponent<SimpleLevelGenerator>();
        // A prefab reference cannot hold a scene object, so the GridManager is looked up at
        // runtime.
        if (roomGenerator.gridManager == null)
        {
            roomGenerator.gridManager = FindObjectOfType<GridManager>();
        }

        // Set after Instantiate; the generator must not read levelImage until it has been assigned
        // here.
        roomGenerator.levelImage = chosenTexture;

        // Add the room to the activeRooms dictionary
        activeRooms.Add(coords, roomGenerator);
    }

    private void DestroyRoom(Vector2Int coords)
    {
        if (activeRooms.TryGetValue(coords, out SimpleLevelGenerator roomGenerator))
        {
            if (roomGenerator.gridManager != null)
            {
                Vector3 roomCenter = roomGenerator.transform.position;
                // If your room size is `roomSize` x `roomSize` node steps:
                roomGenerator.gridManager.RemoveRoomNodes(roomCenter, new Vector2Int(roomSize, roomSize));
            }

            // Now destroy the actual GameObject
            Destroy(roomGenerator.gameObject);
            activeRooms.Remove(coords);
        }
    }


    private void UpdateGroundPlanePosition()
    {
        if (groundPlane != null)
        {
            // Update the position of the ground plane based on the current room
            Vector3 newPosition = new Vector3(currentRoomCoords.x * roomSize, groundPlane.transform.position.y, currentRoomCoords.y * roomSize);
            groundPlane.transform.position = newPosition;
        }
    }

    private Vector2Int GetRoomCoords(Vector3 position)
    {
        // Convert the player's position into room grid coordinates
        int xCoord = Mathf.FloorToInt(position.x / roomSize);
        int zCoord = Mathf.FloorToInt(position.z / roomSize);
        return new Vector2Int(xCoord, zCoord);
    }

    private Texture2D GetRandomTextureFromCatalogue()
    {
        if (roomCatalogue == null || roomCatalogue.roomPatterns == null || roomCatalogue.roomPatterns.Length == 0)
        {
            Debug.LogWarning("RoomCatalogue is empty or not assigned.");
            return null;
        }

        int randomIndex = UnityEngine.Random.Range(0, roomCatalogue.roomPatterns.Length);
        // Uses the pattern's baseTexture as the room image; null entries come back as null and are
        // rejected by GenerateRoom.
        return roomCatalogue.roomPatterns[randomIndex].baseTexture;
    }
}
