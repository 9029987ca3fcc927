using System.Collections;
using UnityEngine;

/// <summary>
/// A tappable model of the home scene (a carousel hero, the player, the tower or the core). The
/// centred hero shows its Canvas/Tip and, when unlocked, plays IDLE1 until it leaves the centre.
/// </summary>
public class CharacterSelectItem : MonoBehaviour
{
    public int ItemIndex;
    public int sortId;
    public string CharacterId;
    public SelectItemType itemType;
    public bool isUnlock;

    /// <summary>
    /// Adds the box that taps hit (the model's own colliders are stripped).
    /// </summary>
    public void Init(SelectItemType type, int index, int sortId, string characterId, bool unlocked)
    {
        itemType = type;
        ItemIndex = index;
        this.sortId = sortId;
        CharacterId = characterId;
        isUnlock = unlocked;
        BoxCollider2D box = gameObject.AddComponent<BoxCollider2D>();
        box.size = new Vector2(2f, 2.5f);
        box.offset = new Vector2(0f, 1.25f);
    }

    public void DisplayCurrentCharacterUi(int index)
    {
        transform.Find("Canvas/Tip").gameObject.SetActive(index == ItemIndex);
    }

    public void HideOtherCharacterUi(int index)
    {
        transform.Find("Canvas/Tip").gameObject.SetActive(false);
        if (isUnlock)
        {
            transform.Find("Skeleton").GetComponent<Spine.Unity.SkeletonAnimation>().AnimationName = "IDLE0";
        }
    }

    /// <summary>
    /// After delay seconds, an unlocked hero still in the centre plays IDLE1.
    /// </summary>
    public IEnumerator CountAnimationStop(float delay)
    {
        yield return new WaitForSeconds(delay);
        if (isUnlock && transform.Find("Canvas/Tip").gameObject.activeSelf)
        {
            transform.Find("Skeleton").GetComponent<Spine.Unity.SkeletonAnimation>().AnimationName = "IDLE1";
        }
    }
}
