using UnityEngine;

/// <summary>
/// Moves a shot bubble along a fixed direction, slowing it, growing it with distance and destroying
/// it at maxDistance or after lifetime.
/// </summary>
public class BubbleVisual : MonoBehaviour
{
    [Header("Movement Settings")]
    public float initialSpeed = 30f; // Vitesse initiale de la bulle
    public float slowdownRate = 5f;  // Taux de ralentissement
    public float maxDistance = 50f;  // Distance maximale de parcours de la bulle

    [Header("Lifetime Settings")]
    public float lifetime = 2f;      // Durée de vie de la bulle

    [Header("Size Settings")]
    public Vector3 initialSize = Vector3.one * 0.5f; // Taille initiale de la bulle
    public Vector3 finalSize = Vector3.one * 2f;     // Taille finale

    [Header("Visual Settings")]
    public bool faceCamera = true; // La bulle suit-elle la caméra ?

    private Vector3 targetDirection; // Direction visée par la bulle
    private float currentSpeed;      // Vitesse actuelle
    private Vector3 startPosition;   // Position initiale de la bulle
    private float traveledDistance = 0f; // Distance parcourue

    private Camera mainCamera; // Référence à la caméra principale

    // Initialisation de la bulle
    public void Initialize(Vector3 startPosition, Vector3 direction, float initialSpeed, float slowdown, float lifetime)
    {
        this.startPosition = startPosition;
        transform.position = startPosition;

        this.targetDirection = direction.normalized;
        this.currentSpeed = initialSpeed;
        this.slowdownRate = slowdown;
        this.lifetime = lifetime;

        transform.localScale = initialSize;
        mainCamera = Camera.main;

        // Assurez-vous que la bulle est détruite après le temps de vie max
        Destroy(gameObject, lifetime);
    }

    // Mise à jour du comportement de la bulle
    private void Update()
    {
        MoveBubble();
        UpdateSize();

        if (faceCamera)
        {
            FaceCamera();
        }
    }

    // Mouvement de la bulle avec ralentissement progressif
    private void MoveBubble()
    {
        if (currentSpeed <= 0)
            return; // Si la bulle n'est plus en mouvement, sortir

        float distanceToMove = currentSpeed * Time.deltaTime;
        transform.position += targetDirection * distanceToMove;

        // Ralentissement progressif
        currentSpeed -= slowdownRate * Time.deltaTime;
        currentSpeed = Mathf.Max(currentSpeed, 0f);

        // Suivi de la distance parcourue
        traveledDistance += distanceToMove;

        // Si la bulle dépasse la distance maximale, elle est détruite
        if (traveledDistance >= maxDistance)
        {
            Destroy(gameObject);
        }
    }

    // Mise à jour de la taille de la bulle pendant le déplacement
    private void UpdateSize()
    {
        // Size follows distance travelled, not time: at 25 of 50 units the scale is halfway
        // between initialSize and finalSize.
        float progress = Mathf.Clamp01(traveledDistance / maxDistance);
        transform.localScale = Vector3.Lerp(initialSize, finalSize, progress);
    }

    // La bulle fait face à la caméra
    private void FaceCamera()
    {
        if (mainCamera == null)
            return;

        transform.LookAt(mainCamera.transform);
        // LookAt points the forward axis at the camera; the 180 degree turn makes the front face
        // the viewer instead.
        transform.Rotate(0f, 180f, 0f);
    }
}
