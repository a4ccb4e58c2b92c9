// Stand-in for the Unity engine, written from this project's calls: keeps the selected UI object.
namespace UnityEngine.EventSystems;

public class EventSystem : Component
{
    public GameObject currentSelectedGameObject { get; private set; }

    // The scene's running EventSystem.
    public static EventSystem current => FindObjectOfType<EventSystem>();

    public void SetSelectedGameObject(GameObject selected) => currentSelectedGameObject = selected;
}
