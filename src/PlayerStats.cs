using UnityEngine;

/// <summary>
/// Keeps the experience the player gains from kills.
/// </summary>
public class PlayerStats : MonoBehaviour
{
    [Header("Experience")]
    public int experience; // Total XP gained

    public void GainExperience(int amount)
    {
        experience += amount;
    }
}
