using UnityEngine;

/// <summary>
/// Lays out a room from levelImage, one pixel per world unit, centred on this object: black pixels
/// become walls and unwalkable nodes, any other pixel a walkable floor node.
/// </summary>
public class SimpleLevelGenerator : MonoBehaviour
{
    [Header("Level")]
    public Texture2D levelImage; // Set by DungeonManager after Instantiate, read in Start
    public GameObject wallPrefab; // One wall per black pixel

    [Header("References")]
    public GridManager gridManager; // Receives the room's nodes

    void Start()
    {
        // Pixel (0,0) lies half a room below and left of the centre; image y runs along world z.
        Vector3 corner = transform.position - new Vector3(levelImage.width / 2, 0f, levelImage.height / 2);

        for (int x = 0; x < levelImage.width; x++)
        {
            for (int y = 0; y < levelImage.height; y++)
            {
                Vector3 cellPosition = corner + new Vector3(x, 0f, y);
                bool isWall = levelImage.GetPixel(x, y) == Color.black;

                // Walls are children of the room, so destroying the room takes them too.
                if (isWall)
                {
                    Instantiate(wallPrefab, cellPosition, Quaternion.identity, transform);
                }

                if (gridManager != null)
                {
                    gridManager.AddNode(!isWall, cellPosition);
                }
            }
        }
    }
}
