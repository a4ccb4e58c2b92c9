using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Holds the walkable grid of all rooms, one node per world unit on x and z; rooms add their nodes
/// when built and drop them when destroyed.
/// </summary>
public class GridManager : MonoBehaviour
{
    private Dictionary<Vector2Int, Node> nodes = new Dictionary<Vector2Int, Node>();

    // Called by SimpleLevelGenerator for each pixel of its room.
    public void AddNode(bool walkable, Vector3 worldPosition)
    {
        Vector2Int cell = WorldToCell(worldPosition);
        nodes[cell] = new Node(walkable, worldPosition, cell);
    }

    // Returns null where no room lies.
    public Node GetNodeFromWorldPosition(Vector3 worldPosition)
    {
        nodes.TryGetValue(WorldToCell(worldPosition), out Node node);
        return node;
    }

    // The four side neighbours that exist; diagonal steps would cut wall corners.
    public List<Node> GetNeighbours(Node node)
    {
        List<Node> neighbours = new List<Node>();
        foreach (Vector2Int step in new[] { new Vector2Int(1, 0), new Vector2Int(-1, 0), new Vector2Int(0, 1), new Vector2Int(0, -1) })
        {
            if (nodes.TryGetValue(node.gridPosition + step, out Node neighbour))
            {
                neighbours.Add(neighbour);
            }
        }
        return neighbours;
    }

    // Drops the nodes of a room of size node steps centred on roomCenter, laid out as SimpleLevelGenerator lays them.
    public void RemoveRoomNodes(Vector3 roomCenter, Vector2Int size)
    {
        Vector2Int corner = WorldToCell(roomCenter) + new Vector2Int(-size.x / 2, -size.y / 2);
        for (int x = 0; x < size.x; x++)
        {
            for (int y = 0; y < size.y; y++)
            {
                nodes.Remove(corner + new Vector2Int(x, y));
            }
        }
    }

    private Vector2Int WorldToCell(Vector3 worldPosition)
    {
        return new Vector2Int(Mathf.RoundToInt(worldPosition.x), Mathf.RoundToInt(worldPosition.z));
    }
}
