/// <summary>
/// What a tap on a home scene item opens.
/// </summary>
public enum SelectItemType
{
    Player,
    Character,
    Tower,
    Core,
}
