/// <summary>
/// Room kinds, with a single value declared: Centre.
/// </summary>
public enum RoomType
{
    Centre,
}
