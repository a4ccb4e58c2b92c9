using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Hides the panel on its close button or on Escape; it never reactivates it.
/// </summary>
public class ClosePanel : MonoBehaviour
{
    public GameObject panel; // The panel to close
    public Button closeButton; // Optional: A button to close the panel

    private void Start()
    {
        if (closeButton != null)
        {
            closeButton.onClick.AddListener(CloseThePanel);
        }
    }

    private void Update()
    {
        // Close the panel when the Escape key is pressed
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Runs every frame whether or not the panel is open; closing an inactive panel has no
            // effect.
            CloseThePanel();
        }
    }

    private void CloseThePanel()
    {
        if (panel != null)
        {
            panel.SetActive(false);
        }
    }
}
