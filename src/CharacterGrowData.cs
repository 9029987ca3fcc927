/// <summary>
/// A hero's stats and skin at one level.
/// </summary>
[System.Serializable]
public class CharacterGrowData
{
    public string characterId;
    /// <summary>
    /// Three digits ("002"), so characterId + level is the key the home carousel builds.
    /// </summary>
    public string level;
    public float attack;
    public float defence;
    public float hp;
    public string skeletonName;
}
