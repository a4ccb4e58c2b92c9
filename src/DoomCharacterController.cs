using UnityEngine;
using TMPro; // Import TextMeshPro namespace
using UnityEngine.SceneManagement;

/// <summary>
/// First-person controller: axis input moves, arrow keys turn, and health drives the UI and a
/// reload to the Menu scene.
/// </summary>
public class DoomCharacterController : MonoBehaviour
{
    [Header("Movement")]
    public float moveSpeed = 10f; // Forward/backward movement speed
    public float turnSpeed = 100f; // Camera turning speed
    public float jumpForce = 5f; // Jump force

    [Header("Camera Movement Effect")]
    public float cameraBobFrequency = 2f; // Frequency of camera bobbing
    public float cameraBobAmplitude = 0.1f; // Maximum vertical offset for the camera

    [Header("Player Stats")]
    public int maxHealth = 100;
    public int currentHealth;

    [Header("Collision Settings")]
    public LayerMask wallLayer;  // Set this to the Wall layer in the Inspector

    [Header("Footstep Sounds")]
    public AudioClip footstep1;
    public AudioClip footstep2;
    public AudioSource audioSource;
    public float footstepInterval = 0.5f; // Time between footstep sounds

    [Header("UI References")]
    public TextMeshProUGUI healthText; // Reference to the Health Text UI

    private Rigidbody rb;
    private Camera playerCamera;
    private float verticalLookRotation = 0f;

    private Vector3 cameraDefaultPosition; // Default camera position
    private float bobTimer = 0f; // Timer for camera bobbing
    private Vector3 moveDirection;

    private float footstepTimer = 0f; // Timer for footsteps

    void Start()
    {
        currentHealth = maxHealth; // Initialize health
        UpdateHealthDisplay(); // Update the UI on start

        rb = GetComponent<Rigidbody>();
        rb.freezeRotation = true; // Prevent unwanted rigidbody rotations

        // Find the camera inside the player
        playerCamera = GetComponentInChildren<Camera>();
        if (playerCamera == null)
        {
            Debug.LogError("No camera found as a child of the player!");
            // Returning here leaves cameraDefaultPosition at zero, and the bob code will then
            // throw on the missing camera.
            return;
        }

        // Save the camera's default position
        cameraDefaultPosition = playerCamera.transform.localPosition;
    }

    void Update()
    {
        HandleInput();
        HandleCameraRotation();
        ApplyCameraBob();
        HandleFootsteps();
    }
    void FixedUpdate()
    {
        HandleMovement();
    }

    void HandleInput()
    {
        // Movement input
        float strafeInput = Input.GetAxis("Horizontal"); // Left/Right (A/D, Arrow Keys on Horizontal axis)
        float moveInput = Input.GetAxis("Vertical"); // Forward/Backward (W/S, Arrow Keys on Vertical axis)

        // Compute movement direction relative to the player's current orientation
        moveDirection = transform.right * strafeInput + transform.forward * moveInput;
    }

    void HandleMovement()
    {

        // Input is read in Update and applied here in FixedUpdate, so moveDirection holds the
        // latest frame's value.
        if (moveDirection != Vector3.zero)
        {
            RaycastHit hit;
            // Normalizing keeps diagonal input from being faster than straight input.
            Vector3 potentialMove = transform.position + moveDirection.normalized * moveSpeed * Time.fixedDeltaTime;

            // Définir la taille du SphereCast basé sur la taille du collider
            float sphereRadius = 0.5f; // Basé sur le BoxCollider

            // SphereCast pour détecter les murs
            if (Physics.SphereCast(transform.position, sphereRadius, moveDirection.normalized, out hit, sphereRadius, wallLayer))
            {
                // Debug : affiche le rayon de détection
                Debug.DrawLine(transform.position, hit.point, Color.red);

                // Calcule la projection pour glisser le long du mur
                Vector3 slideDirection = Vector3.ProjectOnPlane(moveDirection, hit.normal);

                // Applique un mouvement glissant
                rb.MovePosition(transform.position + slideDirection.normalized * moveSpeed * Time.fixedDeltaTime);
            }
            else
            {
                // Debug : affiche le mouvement sans collision
                Debug.DrawLine(transform.position, transform.position + moveDirection.normalized * sphereRadius, Color.green);

                // Aucun mur détecté, déplacez normalement
                rb.MovePosition(potentialMove);
            }
        }

        else
        {
            // Zeroing the level velocity stops any drift left over from collisions once input
            // stops, and leaves the vertical velocity to gravity.
            rb.linearVelocity = new Vector3(0f, rb.linearVelocity.y, 0f); // Stopper le mouvement
        }
    }


    void HandleCameraRotation()
    {
        // Rotate player horizontally with arrow keys

            if (Input.GetKey(KeyCode.LeftArrow)) // Rotate left
        {
            // Arrow keys also feed the Horizontal axis, so left and right arrows both strafe and
            // turn.
            transform.Rotate(Vector3.up * -turnSpeed * Time.deltaTime);
        }
        if (Input.GetKey(KeyCode.RightArrow)) // Rotate right
        {
            transform.Rotate(Vector3.up * turnSpeed * Time.deltaTime);
        }
    }
    void ApplyCameraBob()
    {
        if (IsMoving())
        {
            // With frequency 2 the sine repeats about every 3.1 s of movement, offsetting up to
            // amplitude above and below the rest height.
            bobTimer += Time.deltaTime * cameraBobFrequency;
            float bobOffset = Mathf.Sin(bobTimer) * cameraBobAmplitude;

            // Apply the vertical bobbing effect
            playerCamera.transform.localPosition = cameraDefaultPosition + new Vector3(0f, bobOffset, 0f);
        }
        else
        {
            // Reset bobbing effect
            bobTimer = 0f;
            playerCamera.transform.localPosition = cameraDefaultPosition;
        }
    }

    bool IsMoving()
    {
        // Check if the player is moving using movement direction
        return moveDirection != Vector3.zero;
    }

    void HandleFootsteps()
    {
        if (IsMoving())
        {
            footstepTimer += Time.deltaTime;

            if (footstepTimer >= footstepInterval)
            {
                PlayRandomFootstep();
                footstepTimer = 0f; // Reset timer after playing footstep sound
            }
        }
        else
        {
            footstepTimer = 0f; // Reset timer when not moving
        }
    }

    void PlayRandomFootstep()
    {
        if (audioSource != null && (footstep1 != null || footstep2 != null))
        {
            // If only one clip is set, the other pick plays a null clip and gives no sound for
            // that step.
            AudioClip footstepSound = Random.Range(0, 2) == 0 ? footstep1 : footstep2;
            audioSource.PlayOneShot(footstepSound);
        }
    }
    // === HEALTH SYSTEM ===
    public void TakeDamage(int damage)
    {
        currentHealth -= damage;
        Debug.Log($"Player took {damage} damage. Remaining health: {currentHealth}");

        // Update the UI whenever the player's health changes
        UpdateHealthDisplay();

        // Below zero also counts, so a large hit still triggers death just once per call.
        if (currentHealth <= 0)
        {
            Die();
        }
    }

    // Method to update the Health Text in the UI
    void UpdateHealthDisplay()
    {
        if (healthText != null)
        {
            healthText.text = $"{currentHealth}";
        }
        else
        {
            Debug.LogWarning("HealthText is not assigned!");
        }
    }

    void Die()
    {
        Debug.Log("Player has died!");
        SceneManager.LoadScene("Menu");
    }
    public void GainHealth(int amount)
    {
        // Health goes over max for a moment and is clamped below; the UI is refreshed both times.
        currentHealth += amount; // Increase the player's health
        UpdateHealthDisplay(); // Update the UI

        if (currentHealth >= maxHealth) // Ensure the health doesn't exceed the max health
        {
            currentHealth = maxHealth;
            UpdateHealthDisplay(); // Reflect max health in the UI
        }
    }
}
