using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Keeps one menu button highlighted and moves the highlight with Z/S or the arrow keys, wrapping
/// at both ends.
/// </summary>
public class PersistentSelectedButton : MonoBehaviour
{
    public Button[] buttons; // Liste des boutons à gérer
    private int selectedIndex ; // Index du bouton sélectionné (par défaut le premier)
    private Color[] normalColors; // Couleurs normales des boutons au démarrage

    private void Start()
    {
        normalColors = System.Array.ConvertAll(buttons, button => button.colors.normalColor);

        // Force la sélection de l'objet UI actif au démarrage
        if (buttons.Length > 0)
        {
            SelectButton(selectedIndex);
        }
    }

    private void Update()
    {

        // Navigation manuelle
        if (Input.GetKeyDown(KeyCode.Z) || Input.GetKeyDown(KeyCode.UpArrow))
        {
            Navigate(-1);
        }
        else if (Input.GetKeyDown(KeyCode.S) || Input.GetKeyDown(KeyCode.DownArrow))
        {
            Navigate(1);
        }

        // Maintenir ou appliquer l'état du bouton sélectionné
        KeepButtonSelected();
    }

    private void Navigate(int direction)
    {
        
        // Passing null is accepted because OnDeselect does not read the event data here.
        buttons[selectedIndex].OnDeselect(null); 


        // Calcule le nouvel index
        selectedIndex = (selectedIndex + direction + buttons.Length) % buttons.Length;


        // Ajoute l'état visuel du nouveau bouton sélectionné
        SelectButton(selectedIndex);
    }

    private void SelectButton(int index)
    {
        EventSystem.current.SetSelectedGameObject(buttons[index].gameObject);

        // Ajoute l'état visuel du bouton sélectionné
        SetButtonState(buttons[index], true);
    }

    private void KeepButtonSelected()
    {
        // Si aucun bouton n'a le focus, redonner le focus au bouton sélectionné
        if (EventSystem.current.currentSelectedGameObject == null)
        {
            // Clicking empty space clears the focus; this puts it back so keyboard navigation
            // keeps working.
            EventSystem.current.SetSelectedGameObject(buttons[selectedIndex].gameObject);
        }

        // Parcourt les boutons pour appliquer ou supprimer l'état visuel
        for (int i = 0; i < buttons.Length; i++)
        {
            SetButtonState(buttons[i], i == selectedIndex);
        }
    }


    private void SetButtonState(Button button, bool isSelected)
    {
        var colors = button.colors;

       if (isSelected) // Bouton actuellement sélectionné
        {
            button.Select();
            
            // Copying selectedColor into normalColor keeps the button looking selected even when
            // focus elsewhere drops the Selected state.
            colors.normalColor = colors.selectedColor;


        }
        else // Bouton non sélectionné
        {
            
            
            colors.normalColor = normalColors[System.Array.IndexOf(buttons, button)]; // Rend la couleur normale de départ
        }

        button.colors = colors;
    }

    
}
