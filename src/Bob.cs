using UnityEngine;

public class Bob : Enemy
{
    [Header("Comportement spécifique à Bob")]
    public bool canExplodeOnDeath = true; // Bob peut exploser quand il meurt

    public override void Die()
    {
        // The base call destroys the GameObject at end of frame, so the log and explosion below
        // still run this frame.
        base.Die(); // Appelle la logique de la classe parente

        Debug.Log("Bob est mort\u202F!");

        // Bob peut déclencher une explosion
        if (canExplodeOnDeath)
        {
            Explode();
        }
    }

    private void Explode()
    {
        Debug.Log("Bob a explosé\u202F!");
    }
}
