/*
 * Tests for the player controller, health and weapon. Each test builds objects with Make or
 * MakePlayer, then steps frames with Run while holding the given keys. It then checks positions,
 * UI text, played clips and ammo.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class PlayerTests : EngineTest
{
    [Fact]
    public void Controller_WalksStrafesTurnsStopsBobsAndPlaysFootsteps()
    {
        DoomCharacterController player = MakePlayer();
        Transform camera = player.GetComponentInChildren<Camera>().transform;
        Run(1);

        // The first frame's FixedUpdate still has the last Update's input.
        Run(30, KeyCode.W);
        // Only 29 of the 30 frames move the player, 0.2 units each, so the expected distance is
        // 5.8.
        Assert.Equal(29 * 0.2f, player.transform.position.z, 3);
        Assert.Equal(0f, player.transform.position.x, 3);
        // Walking moves the camera away from its resting height of 0.8, and 30 frames of walking
        // play one footstep clip.
        Assert.NotEqual(0.8f, camera.localPosition.y, 3);
        Assert.Single(player.audioSource.playedClips);

        Run(11, KeyCode.D);
        // The same one-frame lag applies to strafing, so 11 frames give 10 steps of 0.2.
        Assert.Equal(10 * 0.2f, player.transform.position.x, 3);

        // Released keys stop the drift but not a fall.
        player.GetComponent<Rigidbody>().linearVelocity = new Vector3(1f, -1f, 1f);
        Run(2);
        // With no keys held, the x and z velocity are zeroed and y keeps its -1.
        Assert.Equal(new Vector3(0f, -1f, 0f), player.GetComponent<Rigidbody>().linearVelocity);
        // Once the player stops, the bob returns the camera to its rest height.
        Assert.Equal(0.8f, camera.localPosition.y, 3);

        // 100 degrees a second for 0.5 s.
        Run(25, KeyCode.RightArrow);
        // 25 frames make the half second, so the turn is 50 degrees and forward.x is sin 50°.
        Assert.Equal(Mathf.Sin(50f * Mathf.Deg2Rad), player.transform.forward.x, 3);
        Run(25, KeyCode.LeftArrow);
        // An equal turn left brings forward back along z.
        Assert.Equal(0f, player.transform.forward.x, 3);
    }

    [Fact]
    public void Controller_StopsAtAWallAheadAndSlidesAlongIt()
    {
        DoomCharacterController player = MakePlayer();
        GameObject wall = Make("Wall", new Vector3(0f, 0f, 3f));
        wall.layer = 8;
        wall.AddComponent<BoxCollider>().size = new Vector3(20f, 4f, 1f);

        Run(50, KeyCode.W);
        float stoppedAt = player.transform.position.z;
        // The face at 2.5 minus the half width caps the position at 2.0; the lower bound allows
        // for a stop short of contact.
        Assert.InRange(stoppedAt, 1f, 2f);

        // The wall's face is at z = 2.5 and the player half a unit wide.
        Run(20, KeyCode.W, KeyCode.D);
        // Pushing into the wall still keeps z below the face limit, while the strafe carries x
        // past 3.
        Assert.True(player.transform.position.z < 2f);
        Assert.True(player.transform.position.x > 3f);
    }

    [Fact]
    public void Health_DamageAndClampedGainShowInTheText_DeathLoadsTheMenu()
    {
        bool menuBuilt = false;
        // The Menu builder is replaced by a flag, so death is seen without building a real menu.
        SceneManager.sceneBuilders["Menu"] = () => menuBuilt = true;
        DoomCharacterController player = MakePlayer();
        Run(1);
        Assert.Equal("100", player.healthText.text);

        player.TakeDamage(30);
        Assert.Equal(70, player.currentHealth);
        Assert.Equal("70", player.healthText.text);
        player.GainHealth(50);
        // 70 plus 50 would be 120, and the gain is clamped to 100.
        Assert.Equal(100, player.currentHealth);
        Assert.Equal("100", player.healthText.text);

        player.TakeDamage(100);
        Run(1);
        Assert.True(menuBuilt);
        // A destroyed Unity object compares equal to null.
        Assert.True(player == null);
    }

    [Fact]
    public void Weapon_FiresABurstThatHitsEnemies_CoolsDown_AndReloadsWhenEmpty()
    {
        Weapon weapon = Make("Gun").AddComponent<Weapon>();
        (weapon.damage, weapon.burstCount, weapon.spreadAngle, weapon.maxAmmo, weapon.reloadTime) = (10, 3, 0f, 2, 1f);
        weapon.spawnPoint = weapon.transform;
        // Mask bit 9 matches the body's layer 9.
        weapon.hitLayers = 1 << 9;
        weapon.healthSlider = Make("Slider").AddComponent<Slider>();
        weapon.audioSource = weapon.gameObject.AddComponent<AudioSource>();
        weapon.shootSounds = new[] { new AudioClip { name = "shot" } };
        weapon.randomSounds = new[] { new AudioClip { name = "pop" } };
        weapon.weaponAnimator = weapon.gameObject.AddComponent<Animator>();
        weapon.bubblePrefab = new GameObject("Bubble") { isPrefab = true };
        weapon.bubblePrefab.AddComponent<BubbleVisual>();
        // The collider is on a child, the Enemy on its parent.
        Enemy enemy = Make("Enemy", new Vector3(0f, 0f, 5f)).AddComponent<Enemy>();
        enemy.maxHealth = 100;
        GameObject body = Make("Body", new Vector3(0f, 0f, 5f), enemy.gameObject);
        body.layer = 9;
        body.AddComponent<BoxCollider>();
        Run(1);

        Run(1, KeyCode.Space);
        Assert.Equal(1, weapon.currentAmmo);
        // The slider shows the ammo count, here 1 after one shot.
        Assert.Equal(1f, weapon.healthSlider.value);
        Assert.Equal("shot", Assert.Single(weapon.audioSource.playedClips).name);
        // Still cooling down: fireRate 1 is a second between shots.
        Run(1);
        Run(1, KeyCode.Space);
        // A press during the cooldown fires nothing, so ammo stays at 1.
        Assert.Equal(1, weapon.currentAmmo);

        // The three rays 0.05 s apart, then the three random sounds 0.4 s after the shot.
        Run(20);
        // Three rays at 10 damage each take the enemy from 100 to 70, and each ray leaves one
        // bubble.
        Assert.Equal(70, enemy.currentHealth);
        Assert.Equal(3, Object.FindObjectsOfType<BubbleVisual>().Length);
        // One shot clip plus three pops.
        Assert.Equal(4, weapon.audioSource.playedClips.Count);

        // The last shot empties it, and the reload starts by itself.
        Run(30);
        Run(1, KeyCode.Space);
        Assert.Equal(0, weapon.currentAmmo);
        Run(1);
        // The reload begins the frame after ammo hits zero.
        Assert.True(weapon.weaponAnimator.GetBool("Reload"));
        // 50 frames cover the one-second reloadTime.
        Run(50);
        Assert.False(weapon.weaponAnimator.GetBool("Reload"));
        Assert.Equal(2, weapon.currentAmmo);
        Assert.Equal(2f, weapon.healthSlider.value);
    }
}
