/// <summary>
/// A hero's stats and skin at one level.
/// </summary>
[System.Serializable]
public class CharacterGrowData
{
    public string characterId;
    public int level;
    public float attack;
    public float defence;
    public float hp;
    public string skeletonName;
}
