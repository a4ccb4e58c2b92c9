// Stand-in for the Unity engine, written from this project's calls: an inspector heading.
namespace UnityEngine;

public class HeaderAttribute : System.Attribute
{
    public HeaderAttribute(string header) { }
}
