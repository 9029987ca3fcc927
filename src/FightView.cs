using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using ZendaRa;
using ZendaRa.StrategyGameKit;

/// <summary>
/// The fight HUD: the gold and diamond counters (endless/box_gold/Text, endless/box_diamond/Text),
/// under box_combat one button per squad hero (named 0, 1...) that brings that hero in, and the
/// left and right buttons that move the archer.
/// </summary>
public class FightView : BaseView
{
    public static FightView Instance;

    /// <summary>
    /// Ids of the squad heroes.
    /// </summary>
    public List<string> fightCandidateList;

    private Text goldText;
    private Text diamondText;
    private BoxCollider2D leftButton;
    private BoxCollider2D rightButton;
    private PlayerController playerController;

    public override void InitOnce()
    {
        Instance = this;
        goldText = transform.Find("endless/box_gold/Text").GetComponent<Text>();
        diamondText = transform.Find("endless/box_diamond/Text").GetComponent<Text>();
        fightCandidateList = StrategyGameData.Instance.fightCandidateConfig.FightCandidateList;
        leftButton = transform.Find("left").GetComponent<BoxCollider2D>();
        rightButton = transform.Find("right").GetComponent<BoxCollider2D>();
        playerController = FightSceneManager.Instance.Player.GetComponent<PlayerController>();
        Transform box_combat = transform.Find("box_combat");
        GameObject itemPrefab = Resources.Load("View/Fight/CombatItem") as GameObject;
        for (int i = 0; i < fightCandidateList.Count; i++)
        {
            CharacterData characterData = StrategyGameData.Instance.characterDataConfig.characterDataDictionary[fightCandidateList[i]];
            GameObject item = Instantiate(itemPrefab, box_combat);
            item.name = i.ToString();
            item.transform.localPosition = new Vector3(i * 120f, 0f, 0f);
            item.GetComponent<Button>().onClick.AddListener(() => CharacterLoader.Instance.GenerateOneUnit(characterData, TeamType.Player));
        }
        RefreshCash(this, EventArgs.Empty);
        Singleton<XJEventManager>.Instance.AddListener(XJEventType.CHANGE_GOLD, new EventHandler(RefreshCash));
        Singleton<XJEventManager>.Instance.AddListener(XJEventType.CHANGE_DIAMOND, new EventHandler(RefreshCash));
    }

    /// <summary>
    /// The move buttons: status 0 on each frame the mouse is held on one, 1 on the frame it is let
    /// go there.
    /// </summary>
    private void Update()
    {
        Vector3 point = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        int status = Input.GetMouseButton(0) ? 0 : Input.GetMouseButtonUp(0) ? 1 : -1;
        if (leftButton.OverlapPoint(point)) playerController.LeftMove(status);
        if (rightButton.OverlapPoint(point)) playerController.RightMove(status);
    }

    private void OnDestroy()
    {
        Instance = null;
        Singleton<XJEventManager>.Instance.RemoveListener(XJEventType.CHANGE_GOLD, new EventHandler(RefreshCash));
        Singleton<XJEventManager>.Instance.RemoveListener(XJEventType.CHANGE_DIAMOND, new EventHandler(RefreshCash));
    }

    private void RefreshCash(object sender, EventArgs e)
    {
        goldText.text = StrategyGameData.Instance.profile.Gold.ToString();
        diamondText.text = StrategyGameData.Instance.profile.Diamond.ToString();
    }
}
