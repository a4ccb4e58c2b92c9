using UnityEngine;
using UnityEngine.UI;

public class Weapon : MonoBehaviour
{
    [Header("Weapon Settings")]
    public string weaponName = "Shotgun"; // Nom de l'arme
    public float fireRate = 1f;     // Temps entre les tirs en secondes
    public int damage;              // Dégâts infligés par balle
    public int maxAmmo = 30;        // Capacité maximale des munitions
    public float spreadAngle = 10f; // Angle d'éparpillement par balle
    public float burstDelay = 0.05f; // Temps entre les balles pour simuler le recul
    public float shootRange = 50f;   // Distance de tir
    public int burstCount; // Nombre de balles par tir

    // Paramètres de la bulle
    public float initialBubbleSpeed = 30f; // Vitesse initiale de la bulle
    public float bubbleSlowdownRate = 5f; // Taux de ralentissement de la bulle
    public float bubbleLifetime = 2f;  // Durée de vie de la bulle
    [Header("Bubble Settings")]
    public GameObject bubblePrefab; // Préfabriqué de la bulle

    [Header("References")]
    public Transform spawnPoint;   // Position de départ du tir
    public LayerMask hitLayers;    // Couches visées par le tir
    public int currentAmmo;        // Munitions restantes
    public Animator weaponAnimator; // Animator pour les animations d'arme

    private float nextFireTime;    // Pour gérer le cooldown de tir
    private bool isReloading = false; // Indique si l'arme est en rechargement

    [Header("Reload Settings")]
    public float reloadTime = 2f;   // Temps de rechargement en secondes

    [Header("UI References")]
    public Slider healthSlider; // Slider pour vie/munitions

    [Header("Audio Settings")]
    public AudioSource audioSource;                 // AudioSource pour jouer les sons
    public AudioClip[] shootSounds;                 // Tableau de sons de tir
    public AudioClip[] randomSounds;                // Tableau de sons aléatoires

    void Start()
    {
        currentAmmo = maxAmmo; // Initialisation des munitions
        Debug.Log($"{weaponName} is ready with {currentAmmo} ammo.");
        UpdateHealthSlider();
    }

    void Update()
    {
        // Déclenchement automatique du rechargement lorsque les munitions tombent à 0
        if (currentAmmo <= 0 && !isReloading)
        {
            // Update may call this once per frame while ammo is zero, but isReloading is set
            // inside Reload before its first yield, so only one reload coroutine starts.
            StartCoroutine(Reload());
            return; // Empêche toute logique supplémentaire pendant le rechargement
        }

        // Tir manuel
        if (Input.GetKeyDown(KeyCode.Space) && !isReloading)
        {
            Shoot();
        }
    }

    public void Shoot()
    {
        // Vérifie si l'arme est prête à tirer
        if (Time.time < nextFireTime)
        {
            Debug.Log("Weapon is still on cooldown!");
            return;
        }

        // Vérifie si des munitions sont disponibles
        if (currentAmmo <= 0)
        {
            Debug.Log("Out of ammo! Reloading...");
            StartCoroutine(Reload());
            return;
        }

        // Décrémente les munitions et met à jour le cooldown
        currentAmmo--;
        UpdateHealthSlider();
        // fireRate is shots per second despite its comment: 1f gives one second between shots, 2f
        // gives half a second. Zero yields an infinite cooldown, so the weapon never fires again.
        nextFireTime = Time.time + (1f / fireRate);
        Debug.Log($"{weaponName} fired! Ammo left: {currentAmmo}");

        // Joue un son de tir
        if (audioSource != null && shootSounds.Length > 0)
        {
            AudioClip clip = shootSounds[Random.Range(0, shootSounds.Length)];
            audioSource.PlayOneShot(clip);
        }

        // Lance la coroutine de tir en rafale
        StartCoroutine(FireBurst());
        // Invoke finds the method by name, so renaming PlayRandomSounds silently stops the delayed
        // sounds.
        Invoke("PlayRandomSounds", 0.4f); // Joue un son aléatoire après 0.4 seconde
    }

    private System.Collections.IEnumerator FireBurst()
    {
        // With burstCount left at zero the shot consumes ammo and plays sounds but casts no ray
        // and spawns no bubble.
        for (int i = 0; i < burstCount; i++)
        {
            FireRaycast();
            // The wait follows each ray, including the last, so the burst lasts burstCount times
            // burstDelay, e.g. 5 rays at 0.05 s take 0.25 s.
            yield return new WaitForSeconds(burstDelay);
        }
    }

    private void FireRaycast()
    {
        Debug.Log("FireRaycast called.");

        // Jittering the origin within 0.1 units keeps pellets of one burst from sharing a ray
        // start.
        Vector3 raycastOrigin = spawnPoint.position + Random.insideUnitSphere * 0.1f;
        Vector3 direction = spawnPoint.forward;
        // Pitch and yaw are each drawn in plus or minus spreadAngle, so with 10 the cone spans 20
        // degrees per axis.
        direction = Quaternion.Euler(Random.Range(-spreadAngle, spreadAngle), Random.Range(-spreadAngle, spreadAngle), 0) * direction;

        RaycastHit hit;
        if (Physics.Raycast(raycastOrigin, direction, out hit, shootRange, hitLayers))
        {
            Debug.Log("Raycast hit: " + hit.collider.gameObject.name);
            // Searching parents lets a hit on a child collider still damage the Enemy on the root.
            Enemy enemy = hit.collider.GetComponentInParent<Enemy>();
            if (enemy != null)
            {
                enemy.TakeDamage(damage);
                Debug.Log("Damage applied to enemy: " + hit.collider.gameObject.name);
            }
            else
            {
                Debug.Log("Hit non-enemy object: " + hit.collider.gameObject.name);
            }
        }
        else
        {
            Debug.Log("Raycast did not hit anything.");
        }

        // Crée une bulle de bave si un prefab est défini
        if (bubblePrefab != null)
        {
            // The bubble spawns whether or not the ray hit anything, starting at the jittered
            // origin and heading along the spread direction.
            GameObject bubble = Instantiate(bubblePrefab, raycastOrigin, Quaternion.identity);
            BubbleVisual bubbleVisual = bubble.GetComponent<BubbleVisual>();
            if (bubbleVisual != null)
            {
                // Initialise la bulle avec la vie souhaitée
                bubbleVisual.Initialize(
                    raycastOrigin,
                    direction,
                    initialBubbleSpeed,
                    bubbleSlowdownRate,
                    bubbleLifetime
                );
            }
        }
    }

    void PlayRandomSounds() // Appelle la séquence de sons
    {
        if (audioSource != null && randomSounds.Length > 0)
        {
            // One clip plays per pellet, all at the same instant, so burstCount clips overlap.
            for (int i = 0; i < burstCount; i++)
            {
                AudioClip clip = randomSounds[Random.Range(0, randomSounds.Length)];
                audioSource.PlayOneShot(clip);
            }
        }
    }

    public System.Collections.IEnumerator Reload()
    {
        isReloading = true;
        Debug.Log("Reloading...");

        // Show reload animation if animator is assigned
        if (weaponAnimator != null)
        {
            // The parameter name must match a bool named Reload in the Animator controller.
            weaponAnimator.SetBool("Reload", true);
        }

        yield return new WaitForSeconds(reloadTime);

        // Hide reload animation
        if (weaponAnimator != null)
        {
            weaponAnimator.SetBool("Reload", false);
        }

        currentAmmo = maxAmmo; // Refill ammo
        UpdateHealthSlider();
        Debug.Log($"{weaponName} reloaded! Ammo refilled to {currentAmmo}.");
        // Cleared only after refilling, so Update cannot start a second reload in between.
        isReloading = false;
    }

    void UpdateHealthSlider() // Met à jour le slider
    {
        if (healthSlider != null)
        {
            // maxValue is reset each time so a changed maxAmmo keeps the slider scaled.
            healthSlider.maxValue = maxAmmo;
            healthSlider.value = currentAmmo;
        }
        else
        {
            Debug.LogWarning("HealthSlider n'existe pas");
        }
    }
}
