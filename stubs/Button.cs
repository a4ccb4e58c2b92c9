// Stand-in for the Unity engine, written from this project's calls: a button; the host clicks it through onClick.Invoke.
using UnityEngine.EventSystems;
using UnityEngine.Events;

namespace UnityEngine.UI;

public class Button : Component
{
    public UnityEvent onClick = new UnityEvent();
    public ColorBlock colors;

    public void Select() => EventSystem.current.SetSelectedGameObject(gameObject);

    // Only the drawn state changes in the engine, and nothing is drawn here.
    public void OnDeselect(BaseEventData eventData) { }
}
