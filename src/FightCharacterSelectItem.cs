using System;
using UnityEngine;
using UnityEngine.UI;
using ZendaRa;

/// <summary>
/// A hero icon of the squad view. Prefab: a Button on the root; child 0 "bg" holds "icon",
/// "selected" and "lock" in that order (the view hides children 1 and 2 on chosen ones).
/// </summary>
public class FightCharacterSelectItem : PoolObject
{
    public enum FightCharacterSelectItemStatus
    {
        Locked,
        Selected,
        UnSelected,
        Candidate,
    }

    public FightCharacterSelectItemStatus Status { get; private set; }
    public string CharacterId { get; private set; }

    private Action<FightCharacterSelectItem> callback;
    private Transform selectedMark;
    private Transform lockMark;

    public override void InitOnce()
    {
        selectedMark = transform.Find("bg/selected");
        lockMark = transform.Find("bg/lock");
        GetComponent<Button>().onClick.AddListener(() => callback(this));
    }

    /// <summary>
    /// The object is named by the hero id, so each icon has its own path.
    /// </summary>
    public void Init(string characterId, FightCharacterSelectItemStatus status, Action<FightCharacterSelectItem> callback)
    {
        CharacterId = characterId;
        name = characterId;
        this.callback = callback;
        // A pooled icon may come back from the chosen row with its marks scaled to zero.
        selectedMark.localScale = Vector3.one;
        lockMark.localScale = Vector3.one;
        RefreshStatus(status);
    }

    public void RefreshStatus(FightCharacterSelectItemStatus status)
    {
        Status = status;
        selectedMark.gameObject.SetActive(status == FightCharacterSelectItemStatus.Selected);
        lockMark.gameObject.SetActive(status == FightCharacterSelectItemStatus.Locked);
    }
}
