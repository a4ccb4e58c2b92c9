using UnityEngine;

/// <summary>
/// Base enemy: tracks health, hurts the player on collision and rewards the player with XP and
/// health when it dies.
/// </summary>
public class Enemy : MonoBehaviour
{
    [Header("Basic Stats")]
    public int maxHealth;        // Maximum health of the enemy
    public int currentHealth;    // Current health of the enemy
    public int damage;           // Damage dealt to the player on collision
    public int experiencePoints; // XP the player gains on kill
    public int healthGain; // Health the player gains on kill

    [Header("References")]
    public GameObject deathEffect; // Optional: Particle effect or animation on death

    private bool isDead; // Set on the first death, so later hits pay no rewards again

    void Start()
    {
        // maxHealth has no default, so leaving it at 0 makes the first hit kill.
        currentHealth = maxHealth; // Start with full health
    }

    // Function to handle taking damage
    public virtual void TakeDamage(int amount)
    {  
        currentHealth -= amount;

        Debug.Log($"{gameObject.name} took {amount} damage. Remaining health: {currentHealth}");

        // Several hits in one frame come before Destroy takes effect; only the first death counts.
        if (currentHealth <= 0 && !isDead)
        {
            isDead = true;
            Die();
        }
    }

    // Function to handle death
    public virtual void Die()
    {
        // Looks up the player by tag on each death; rewards are skipped if no object has the
        // Player tag.
        GameObject player = GameObject.FindGameObjectWithTag("Player");
        if (player != null)
        {
            // XP Gain
            PlayerStats playerStats = player.GetComponent<PlayerStats>();
            if (playerStats != null)
            {
                playerStats.GainExperience(experiencePoints);
                Debug.Log($"Player gained {experiencePoints} XP!");
            }

            // Health Gain
            DoomCharacterController playerController = player.GetComponent<DoomCharacterController>();
            if (playerController != null)
            {
                playerController.GainHealth(healthGain);
                Debug.Log($"Player gained {healthGain} health!");
            }
        }

        // Optional: Instantiate a death effect
        if (deathEffect != null)
        {
            Instantiate(deathEffect, transform.position, Quaternion.identity);
        }

        // Log and destroy the enemy
        Debug.Log($"{gameObject.name} has died.");
        // Destroy takes effect at end of frame, so subclasses can still run code after base.Die
        // returns.
        Destroy(gameObject); // Destroy the enemy
    }

    private void OnCollisionEnter(Collision collision)
    {
        // Check if the player tag is the one being collided with
        if (collision.gameObject.CompareTag("Player"))
        {
            DoomCharacterController player = collision.gameObject.GetComponent<DoomCharacterController>();
            if (player != null)
            {
                player.TakeDamage(damage); // Apply damage to the player
                Debug.Log($"Player took {damage} damage from {gameObject.name}");
            }
        }
    }
}
