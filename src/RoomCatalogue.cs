using System;
using UnityEngine;

/// <summary>
/// Asset listing the room patterns from which DungeonManager picks rooms at random.
/// </summary>
public class RoomCatalogue : ScriptableObject
{
    public RoomPattern[] roomPatterns;

    /// <summary>
    /// Serializable lets the patterns array be edited and saved inside the asset.
    /// </summary>
    [Serializable]
    public class RoomPattern
    {
        public Texture2D baseTexture; // Room image, black pixels are walls
    }
}
