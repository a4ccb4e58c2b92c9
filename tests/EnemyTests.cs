/*
 * Exercises the enemy scripts against the player from MakePlayer or a tagged object, in rooms laid
 * out by MakeRoom. WalledRoom is 15 by 15 pixels, so it spans -7 to 7; its wall row 10 lies at z =
 * 10 - 7 = 3 and covers pixels 0 to 12, which leaves world x 6 and 7 open. The tests cover Bob's
 * contact damage and death, a chase through that gap, the paths that PathManager returns, and
 * where EnemySpawner places enemies under its cap. Each frame is 0.02 s, so 50 frames make one
 * second.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class EnemyTests : EngineTest
{
    // A wall across the room at z = 3 with a gap at x = 6..7; the room spans -7..7.
    private static readonly Texture2D WalledRoom = Image(Enumerable.Range(0, 15)
        .Select(y => y == 10 ? "#############.." : "...............").ToArray());

    [Fact]
    public void EnemyAndBob_HurtThePlayerOncePerContact_DieWithRewardsAndEffect()
    {
        DoomCharacterController player = MakePlayer();
        Bob bob = Make("Bob", new Vector3(5f, 0f, 0f)).AddComponent<Bob>();
        (bob.maxHealth, bob.damage, bob.experiencePoints, bob.healthGain) = (20, 15, 7, 5);
        bob.deathEffect = new GameObject("Splash") { isPrefab = true };
        bob.gameObject.AddComponent<BoxCollider>();
        // One frame with Bob 5 units away, so there is no contact yet.
        Run(1);

        // At 0.5 apart the boxes overlap, and Physics.Simulate sends OnCollisionEnter only on the
        // frame a pair starts touching, so five frames of overlap cost a single hit of 15.
        bob.transform.position = new Vector3(0.5f, 0f, 0f);
        Run(5);
        Assert.Equal(85, player.currentHealth);
        // A frame apart drops the pair from Physics.touching, so the next overlap is a new contact
        // and costs another 15.
        bob.transform.position = new Vector3(5f, 0f, 0f);
        Run(1);
        bob.transform.position = new Vector3(0.5f, 0f, 0f);
        Run(1);
        Assert.Equal(70, player.currentHealth);

        bob.TakeDamage(5);
        Assert.Equal(15, bob.currentHealth);
        // The remaining 15 kills Bob: the player gains his 7 experience and 5 health (70 + 5 =
        // 75), and the death message goes to the captured console log.
        bob.TakeDamage(15);
        Assert.Equal(7, player.GetComponent<PlayerStats>().experience);
        Assert.Equal(75, player.currentHealth);
        Assert.Contains("Bob a explosé", log.ToString());
        // Destroy takes effect only at the end of a frame, so Bob is still not null here and is
        // null after one more frame.
        Assert.False(bob == null);
        Run(1);
        Assert.True(bob == null);
        Assert.Contains(Object.FindObjectsOfType<Transform>(), t => t.name == "Splash(Clone)");
    }

    [Fact]
    public void Chase_WalksAroundTheWall_FollowsThePlayer_DiesWithoutPath()
    {
        MakeRoom(WalledRoom);
        // The player stands at z = 6, beyond the wall at z = 3; the enemy starts at the origin on
        // the near side.
        GameObject player = Make("Player", new Vector3(0f, 0f, 6f));
        player.tag = "Player";
        EnemyBehaviour enemy = Make("Enemy").AddComponent<EnemyBehaviour>();
        (enemy.speed, enemy.pathUpdateInterval) = (5f, 0.5f);

        // widest keeps the largest x reached; 6 or more means the enemy went through the gap,
        // since the wall covers x only up to 5.
        float widest = 0f;
        for (int frame = 0; frame < 300; frame++)
        {
            Run(1);
            widest = Mathf.Max(widest, enemy.transform.position.x);
        }
        Assert.True(widest >= 6f);
        Assert.True(Vector3.Distance(enemy.transform.position, player.transform.position) < 0.2f);

        // This is the same side of the wall, and 150 frames (3 s) are given to catch up.
        player.transform.position = new Vector3(-5f, 0f, 6f);
        Run(150);
        Assert.True(Vector3.Distance(enemy.transform.position, player.transform.position) < 0.2f);

        // (100, 100) has no grid node, so no path exists; 30 frames are 0.6 s, just over one 0.5 s
        // path update.
        player.transform.position = new Vector3(100f, 0f, 100f);
        Run(30);
        Assert.True(enemy == null);
    }

    [Fact]
    public void PathManager_GivesTheShortestPathStartFirst_EachTime_AndNullWithoutANode()
    {
        MakeRoom(WalledRoom);
        // One frame lets the room fill the grid before any path is requested.
        Run(1);
        PathManager paths = Object.FindObjectOfType<PathManager>();
        List<Node> path = null;

        // The callback has run by the time RequestPath returns, since path is read at once. 19
        // nodes is the length of a route of 18 one-cell steps: 6 across and 3 up to the gap at (6,
        // 3), then 3 up and 6 back to x = 0.
        paths.RequestPath(Vector3.zero, new Vector3(0f, 0f, 6f), found => path = found);
        Assert.Equal(19, path.Count);
        Assert.Equal(Vector3.zero, path[0].worldPosition);
        Assert.Equal(new Vector3(0f, 0f, 6f), path[^1].worldPosition);
        Assert.All(path, node => Assert.True(node.walkable));

        paths.RequestPath(new Vector3(0f, 0f, 6f), Vector3.zero, found => path = found);
        Assert.Equal(19, path.Count);

        // x = 50 is outside the room's -7 to 7, so the callback gets null, which replaces the
        // earlier path.
        paths.RequestPath(Vector3.zero, new Vector3(50f, 0f, 0f), found => path = found);
        Assert.Null(path);
    }

    [Fact]
    public void Spawner_PlacesEnemiesOnWalkableNodesInTheCone_UpToTheCap()
    {
        // 41 by 41 open pixels: the room spans -20 to 20.
        MakeRoom(Image(Enumerable.Repeat(new string('.', 41), 41).ToArray()));
        // The player stands at the origin with no rotation, so it faces +z.
        Transform player = Make("Player").transform;
        EnemySpawner spawner = Make("Spawner").AddComponent<EnemySpawner>();
        (spawner.player, spawner.gridManager, spawner.enemyCap) = (player, Object.FindObjectOfType<GridManager>(), 3);
        (spawner.spawnInterval, spawner.spawnIntervalVariance, spawner.minSpawnDistance, spawner.maxSpawnDistance) = (1f, 0f, 10f, 20f);
        spawner.enemyPrefab1 = new GameObject("Enemy") { isPrefab = true };
        spawner.enemyPrefab2 = new GameObject("Bob") { isPrefab = true };
        spawner.enemy1SpawnChance = 1f;

        Run(1);
        // 300 frames are 6 s, time for several one-second spawns, yet the cap of 3 holds.
        Run(300);
        Assert.Equal(3, spawner.transform.childCount);
        // z >= 1.7|x| - 1 below uses 1.7 for tan 60° (about 1.73), which bounds the points within
        // 30° of +z. The -1, like the 9 to 21 band, allows a cell's rounding of the 10 to 20 spawn
        // distance.
        foreach (Transform enemy in Object.FindObjectsOfType<Transform>().Where(t => t.parent == spawner.transform))
        {
            Assert.Equal("Enemy(Clone)", enemy.name);
            Assert.InRange(Vector3.Distance(enemy.position, Vector3.zero), 9f, 21f);
            // Within 30 degrees of the facing, with a cell's rounding.
            Assert.True(enemy.position.z >= System.MathF.Abs(enemy.position.x) * 1.7f - 1f);
        }

        // Chance 0 switches to the second prefab; one place is freed under the cap, and 60 frames
        // (1.2 s, past the 1 s interval) bring in a Bob.
        spawner.enemy1SpawnChance = 0f;
        Object.Destroy(Object.FindObjectsOfType<Transform>().First(t => t.parent == spawner.transform).gameObject);
        Run(60);
        Assert.Contains(Object.FindObjectsOfType<Transform>(), t => t.name == "Bob(Clone)");

        // Facing out of the room: no node lies in the cone.
        player.position = new Vector3(15f, 0f, 0f);
        // Turned 90° about y, the player faces +x; the nearest cone point 10 away lies at x = 15 +
        // 10·cos 30°, about 23.7, beyond the room's edge at 20.
        player.Rotate(0f, 90f, 0f);
        Object.Destroy(Object.FindObjectsOfType<Transform>().First(t => t.parent == spawner.transform).gameObject);
        Run(60);
        // The freed place stays empty, so 2 enemies remain.
        Assert.Equal(2, spawner.transform.childCount);
    }
}
