using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Finds paths over the GridManager's walkable nodes with an A* search and hands them back at once
/// through the callback, start node first, or null when there is none.
/// </summary>
public class PathManager : MonoBehaviour
{
    private GridManager gridManager;

    public void RequestPath(Vector3 start, Vector3 goal, Action<List<Node>> callback)
    {
        // Looked up on first use, as the grid may start after the first enemy asks.
        if (gridManager == null)
        {
            gridManager = FindObjectOfType<GridManager>();
        }

        callback(FindPath(start, goal));
    }

    private List<Node> FindPath(Vector3 start, Vector3 goal)
    {
        if (gridManager == null)
        {
            return null; // No grid, so no node under either end
        }

        Node startNode = gridManager.GetNodeFromWorldPosition(start);
        Node goalNode = gridManager.GetNodeFromWorldPosition(goal);
        if (startNode == null || goalNode == null)
        {
            return null;
        }

        PriorityQueue<Node, int> openSet = new PriorityQueue<Node, int>();
        HashSet<Node> openNodes = new HashSet<Node> { startNode };
        HashSet<Node> closedSet = new HashSet<Node>();
        startNode.gCost = 0;
        startNode.hCost = Distance(startNode, goalNode);
        startNode.parent = null;
        openSet.Enqueue(startNode, startNode.fCost);

        while (openSet.TryDequeue(out Node current, out int _))
        {
            // A node can be queued again with a lower cost; the older entry is skipped.
            if (!closedSet.Add(current))
            {
                continue;
            }

            if (current == goalNode)
            {
                return RetracePath(startNode, goalNode);
            }

            foreach (Node neighbour in gridManager.GetNeighbours(current))
            {
                if (!neighbour.walkable || closedSet.Contains(neighbour))
                {
                    continue;
                }

                // Costs left on the nodes by an earlier search count only once the node is seen in this one.
                int newCost = current.gCost + 1;
                if (openNodes.Add(neighbour) || newCost < neighbour.gCost)
                {
                    neighbour.gCost = newCost;
                    neighbour.hCost = Distance(neighbour, goalNode);
                    neighbour.parent = current;
                    openSet.Enqueue(neighbour, neighbour.fCost);
                }
            }
        }

        return null; // No way through the walls
    }

    private List<Node> RetracePath(Node startNode, Node goalNode)
    {
        List<Node> path = new List<Node>();
        for (Node node = goalNode; node != startNode; node = node.parent)
        {
            path.Add(node);
        }
        path.Add(startNode);
        path.Reverse();
        return path;
    }

    // Manhattan distance in steps, as the search only moves to side neighbours.
    private int Distance(Node a, Node b)
    {
        return Math.Abs(a.gridPosition.x - b.gridPosition.x) + Math.Abs(a.gridPosition.y - b.gridPosition.y);
    }
}
