using UnityEngine;
using TMPro;

/// <summary>
/// Counts up from zero while running; stopping pauses it and starting resumes from the stored time.
/// </summary>
public class GameTimer : MonoBehaviour
{
    [Header("UI")]
    public TextMeshProUGUI timerText; // Reference to the TextMeshPro displaying the timer

    private bool timerRunning = true;   // Controls whether the timer is active
    private float currentTime   = 0f;   // Stores the elapsed time

    void Update()
    {
        // Only update if the timer is currently running
        if (timerRunning)
        {
            // Scaled time, so pausing with timeScale 0 also freezes the timer.
            currentTime += Time.deltaTime;
            UpdateTimerDisplay();
        }
    }

    void UpdateTimerDisplay()
    {
        int minutes = Mathf.FloorToInt(currentTime / 60f);
        // 125.7 s shows as 02:05; past 99 minutes the minutes field simply grows wider.
        int seconds = Mathf.FloorToInt(currentTime % 60f);

        if (timerText != null)
        {
            timerText.text = string.Format("{0:00}:{1:00}", minutes, seconds);
        }
    }

    // Public method to stop the timer
    public void StopTimer()
    {
        timerRunning = false;
    }
    public void StartTimer()
    {
        timerRunning = true;
    }

    // Public method to retrieve the current timer value
    public float GetElapsedTime()
    {
        return currentTime;
    }
}
