using UnityEngine;

/// <summary>
/// One cell of the walkable grid, one world unit wide, with the costs the path search keeps on it.
/// </summary>
public class Node
{
    public bool walkable;          // False where a wall stands
    public Vector3 worldPosition;  // Centre of the cell in the world
    public Vector2Int gridPosition; // Cell coordinates on x and z

    // Path search data, set by PathManager
    public int gCost;   // Steps from the start
    public int hCost;   // Estimated steps to the goal
    public Node parent; // Previous node on the best path found

    public int fCost => gCost + hCost;

    public Node(bool walkable, Vector3 worldPosition, Vector2Int gridPosition)
    {
        this.walkable = walkable;
        this.worldPosition = worldPosition;
        this.gridPosition = gridPosition;
    }
}
