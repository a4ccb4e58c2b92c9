// Stand-in for the Unity engine, written from this project's calls: the data of a UI event.
namespace UnityEngine.EventSystems;

public class BaseEventData
{
}
