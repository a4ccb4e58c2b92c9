using System.Collections;
using UnityEngine;

/// <summary>
/// Spawns enemies in a cone in front of the player at random intervals, as children of this object,
/// up to enemyCap.
/// </summary>
public class EnemySpawner : MonoBehaviour
{
    [Header("Spawner Settings")]
    public GameObject enemyPrefab1;  // First enemy prefab
    public GameObject enemyPrefab2;  // Second enemy prefab
    public float spawnInterval = 5f; // Time between spawns
    public float spawnIntervalVariance = 2f; // Random variance in spawn interval
    public Transform player;         // Player reference
    public int enemyCap = 15;        // Max number of enemies allowed at once

    [Header("Spawn Distance")]
    public float minSpawnDistance = 10f;  // Minimum distance from the player
    public float maxSpawnDistance = 30f; // Maximum distance from the player
    public float spawnConeAngle = 60f;   // Angle of the forward-facing cone

    [Header("Grid Manager")]
    public GridManager gridManager; // Reference to the GridManager

    [Header("Spawn Probabilities")]
    [Range(0f, 1f)]
    public float enemy1SpawnChance = 0.7f; // Probability of spawning Enemy 1
    [Range(0f, 1f)]
    public float enemy2SpawnChance = 0.3f; // Probability of spawning Enemy 2

    private void Start()
    {
        if (gridManager == null)
        {
            Debug.LogError("GridManager not assigned to EnemySpawner!");
            return;
        }

        // Without a GridManager no spawning starts at all, as the spawn positions come from the
        // grid.
        StartCoroutine(SpawnEnemies());
    }

    private IEnumerator SpawnEnemies()
    {
        while (true)
        {
            // Counts child objects, so dead enemies stop counting once destroyed and anything else
            // parented here counts too.
            if (transform.childCount < enemyCap)
            {
                TrySpawnEnemy();
            }

            // Add randomness to the spawn interval
            float randomizedInterval = spawnInterval + Random.Range(-spawnIntervalVariance, spawnIntervalVariance);
            // With the defaults the wait lies between 3 and 7 seconds; the 0.1 floor applies only
            // when variance exceeds the interval.
            yield return new WaitForSeconds(Mathf.Max(0.1f, randomizedInterval)); // Ensure interval doesn't go negative
        }
    }

    private void TrySpawnEnemy()
    {
        // Find a walkable position in the forward-facing cone
        Vector3? spawnPosition = GetRandomWalkablePositionInFront();
        if (spawnPosition.HasValue)
        {
            // Select enemy based on probability
            GameObject selectedEnemy = SelectEnemyPrefab();

            // Spawn the selected enemy prefab
            GameObject newEnemy = Instantiate(selectedEnemy, spawnPosition.Value, Quaternion.identity);
            // Parenting is what makes the spawned enemy count toward childCount and the cap.
            newEnemy.transform.parent = transform;
        }
    }

    private GameObject SelectEnemyPrefab()
    {
        // Randomly select an enemy prefab based on spawn chances
        float randomValue = Random.value; // Generates a random value between 0.0 and 1.0

        // Only enemy1SpawnChance is read; enemy2 gets the remainder, so enemy2SpawnChance has no
        // effect.
        if (randomValue <= enemy1SpawnChance)
        {
            return enemyPrefab1; // Prefer Enemy 1
        }
        else
        {
            return enemyPrefab2; // Prefer Enemy 2
        }
    }

    private Vector3? GetRandomWalkablePositionInFront()
    {
        Vector3 playerPosition = player.position;
        Vector3 playerForward = player.forward;

        int maxAttempts = 50; // Prevent infinite loops
        for (int i = 0; i < maxAttempts; i++)
        {
            // Generate a random direction in the cone
            float randomDistance = Random.Range(minSpawnDistance, maxSpawnDistance);
            // A 60 degree cone gives a yaw between -30 and 30 degrees around the player's facing.
            float randomAngle = Random.Range(-spawnConeAngle / 2, spawnConeAngle / 2);
            Vector3 randomDirection = Quaternion.Euler(0, randomAngle, 0) * playerForward;

            // Calculate potential spawn position
            Vector3 potentialPosition = playerPosition + randomDirection.normalized * randomDistance;

            // Check if it's walkable
            Node node = gridManager.GetNodeFromWorldPosition(potentialPosition);
            if (node != null && node.walkable)
            {
                // Spawns on the node's centre rather than the sampled point, so the enemy lands on
                // the grid.
                return node.worldPosition; // Return the walkable position
            }
        }

        // Return null if no walkable position is found
        return null;
    }
}
