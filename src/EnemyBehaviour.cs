using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Follows a path to the target that is recomputed every pathUpdateInterval seconds through the
/// scene's PathManager.
/// </summary>
public class EnemyBehaviour : MonoBehaviour
{
    [Header("Target & Movement")]
    public float speed = 2f;
    public float rotationSpeed = 5f;
    public Transform target; // Target to follow
    public float waypointThreshold = 0.1f; // Distance to consider a waypoint reached

    [Header("Path Update")]
    public float pathUpdateInterval = 1f; // Time interval for updating the path

    [Header("Debug")]
    public bool drawDebugPath = true; // Enable/Disable path visualization
    public Color debugPathColor = Color.yellow; // Color of the path lines

    private List<Node> path = new List<Node>(); // Path retrieved from PathManager
    private int currentWaypointIndex = 0;

    private PathManager pathManager; // Reference to the PathManager

    void Start()
    {
        // Assign the target if not already assigned
        if (target == null)
        {
            // Attempt to find the player in the scene by tag
            GameObject player = GameObject.FindGameObjectWithTag("Player");
            if (player != null)
            {
                target = player.transform;
            }
            else
            {
                Debug.LogError("[EnemyBehaviour] No player found in the scene! Assign the target manually.");
            }
        }

        // Initialize the PathManager reference
        pathManager = FindObjectOfType<PathManager>();
        if (pathManager == null)
        {
            Debug.LogError("[EnemyBehaviour] No PathManager found in the scene!");
            // Returning here means no path is ever requested, so the enemy never moves.
            return;
        }

        // Start requesting paths and following them
        RequestNewPath();
        // Runs for the enemy's whole life; it ends only when the GameObject is destroyed.
        StartCoroutine(PathUpdateLoop());
    }

    void Update()
    {
        MoveAndRotateAlongPath();
        if (drawDebugPath)
            DrawPath();
    }

    private IEnumerator PathUpdateLoop()
    {
        while (true)
        {
            yield return new WaitForSeconds(pathUpdateInterval);
            RequestNewPath();
        }
    }

    private void RequestNewPath()
    {
        if (target == null)
        {
            Debug.LogWarning("[EnemyBehaviour] Target is null. Cannot request a path.");
            return;
        }

        Vector3 start = transform.position;
        Vector3 goal = target.position;
        // The result comes back through OnPathFound, and each new path replaces the old one and
        // restarts from index 0.
        pathManager.RequestPath(start, goal, OnPathFound);
    }

    private void OnPathFound(List<Node> newPath)
    {
        if (newPath != null && newPath.Count > 0)
        {
            // If the path has more than one node and the enemy is already closest to node 0 or node 1,
            // remove node 0. This helps the enemy skip a node it essentially already reached.
            if (newPath.Count > 1)
            {
                float distToNodeZero = Vector3.Distance(transform.position, newPath[0].worldPosition);
                float distToNodeOne  = Vector3.Distance(transform.position, newPath[1].worldPosition);
                // The 0.01 margin drops the first node when node 1 is at least as near, so the
                // enemy does not step back to its starting cell.
                if (distToNodeOne <= distToNodeZero + 0.01f)
                {
                    newPath.RemoveAt(0);
                }
            }

            path = newPath;
            currentWaypointIndex = 0;
        }
        else
        {
            Debug.LogWarning("[EnemyBehaviour] No valid path found to the player. Destroying enemy.");
            // Any failed request destroys the enemy, including a failure while the target is
            // between rooms.
            Destroy(gameObject); // Destroy the enemy if no path is found
        }
    }

    private void MoveAndRotateAlongPath()
    {
        if (path == null || path.Count == 0 || currentWaypointIndex >= path.Count)
            return; // No path to follow

        Node waypoint = path[currentWaypointIndex];
        Vector3 waypointPosition = waypoint.worldPosition;

        // Check if the enemy has reached the current waypoint
        if (Vector3.Distance(transform.position, waypointPosition) < waypointThreshold)
        {
            currentWaypointIndex++;

            if (currentWaypointIndex >= path.Count)
            {
                return; // No more waypoints, wait for a new path
            }
        }

        // Rotate and move toward the next waypoint
        transform.position = Vector3.MoveTowards(transform.position, waypointPosition, speed * Time.deltaTime);

        // Computed after the move, so it is zero once the waypoint is reached and rotation is
        // skipped.
        Vector3 direction = (waypointPosition - transform.position).normalized;
        if (direction != Vector3.zero)
        {
            Quaternion lookRotation = Quaternion.LookRotation(direction);
            // A factor of rotationSpeed times deltaTime eases toward the heading; above 1 it
            // snaps.
            transform.rotation = Quaternion.Slerp(transform.rotation, lookRotation, rotationSpeed * Time.deltaTime);
        }
    }

    private void DrawPath()
    {
        if (path == null || path.Count < 2)
            return; // No path to draw

        // Draw lines between waypoints
        for (int i = 0; i < path.Count - 1; i++)
        {
            Vector3 start = path[i].worldPosition + Vector3.up * 0.05f; // Slightly above ground
            Vector3 end = path[i + 1].worldPosition + Vector3.up * 0.05f;
            // A duration of 0 lasts one frame, so lines are redrawn each Update and only show in
            // the Scene view or with Gizmos on.
            Debug.DrawLine(start, end, debugPathColor, 0f); // 0 duration for constant redraw
        }
    }
}
