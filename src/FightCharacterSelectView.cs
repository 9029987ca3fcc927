/*
 * Builds the screen where the player picks up to 8 characters for battle. On init it creates a
 * pooled item in the unlock panel for each character except the last two in the character list,
 * and a Candidate item for each id in the saved fight list. Every click goes through
 * OnItemButtonClick, which moves a character between the panel and the lineup by fetching or
 * returning pooled items. RefreshCandidateItemShow then places each candidate on its slot and
 * writes the lineup ids back to StrategyGameData. currentList keeps the lineup as it stood when
 * the view opened, so the close button can put it back, while confirm keeps the edits.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using ZendaRa.StrategyGameKit;

public class FightCharacterSelectView : ZendaRa.BaseView {

    // 出战人数上限为8
    public List<Transform> itemSlotList;

    // 用于存放 CharacterId 所对应的 FightCharacterSelectItem
    private Dictionary<string,FightCharacterSelectItem> selectItemDictionary;

    // 存放当前选择中的角色
    private List<FightCharacterSelectItem> candidateItemList;

    private Text unlockArmyText;
    private Text combatText;
    private Text makeSure;

    private Button confirm;
    private Button close;

    private Transform UnlockArmyPanel;
    private Transform CombatlineUpPanel;

    /// <summary>
    /// Both the unlock-panel items and the lineup items come from this one pooled prefab, and the
    /// status passed to Init decides how each one behaves.
    /// </summary>
    private string prefabPath = "View/Common/fight_candidate_item";

    // 上次选择的角色列表
    private List<string> currentList;

    /// <summary>
    /// GetElement must run first because CreateSelectGroup parents items under UnlockArmyPanel and
    /// RefreshCandidateItemShow uses CombatlineUpPanel, and both are looked up there.
    /// </summary>
    public override void InitOnce()
	    {
		    base.InitOnce ();

		    GetElement();
          
            selectItemDictionary = new Dictionary<string, FightCharacterSelectItem>(17);

            candidateItemList = new List<FightCharacterSelectItem>(8);

            // This is read before RefreshCandidateItemShow at the end of InitOnce assigns a
            // freshly built list, so it still holds the lineup from before any edit.
            currentList = StrategyGameData.Instance.fightCandidateConfig.FightCandidateList;

            CreateSelectGroup();

            // CreateCandidateGround neither parents nor positions the candidates;
            // RefreshCandidateItemShow, called next, does both.
            CreateCandidateGround();

            RefreshCandidateItemShow();
	    }

	    public override void OnEnter (ZendaRa.BaseContext context)
	    {
		    // A value of 1 makes only this one entry skip the mask; it is reset to 0 after
		    // base.OnEnter, so later entries use the mask again.
		    if (FightCharacterSelectContext.withoutMaskOnce == 1)
		    {
			    useMask = false;
		    }

		    base.OnEnter (context);
		    gameObject.SetActive (true);
		    FightCharacterSelectContext.withoutMaskOnce = 0;
	    }

	    public override void OnExit (ZendaRa.BaseContext context)
	    {
		    base.OnExit (context);

		    // On exit the view's game object is destroyed rather than just hidden.
		    Destroy(this.gameObject);
	    }

	    public override void OnPause (ZendaRa.BaseContext context)
	    {
		    base.OnPause (context);
	    }

	    public override void OnResume (ZendaRa.BaseContext context)
	    {
		    base.OnResume (context);
	    }

	    /// <summary>
	    /// 获取预制体上的组件
	    /// </summary>
	    private void GetElement()
	    {
			    close = transform.Find ("bg/btn_close").GetComponent<Button> ();

			    UnlockArmyPanel = transform.Find ("bg/UnlockArmy");

			    CombatlineUpPanel = transform.Find ("bg/Image/CombatlineUp");

			    confirm = transform.Find ("bg/Button").GetComponent<Button> ();

                unlockArmyText = transform.Find("bg/Text (1)").GetComponent<Text>();
                combatText = transform.Find("bg/Image/Text").GetComponent<Text>();
                makeSure = transform.Find("bg/Button/Text").GetComponent<Text>();

                unlockArmyText.text = ZendaRa.LTLocalization.GetText("1016");
                combatText.text = ZendaRa.LTLocalization.GetText("1017");
                makeSure.text = ZendaRa.LTLocalization.GetText("1018");

			    // Confirm only pops, so the fight list already written by RefreshCandidateItemShow
			    // stays.
			    confirm.onClick.AddListener (delegate() {
                    ZendaRa.AudioManager.Instance.PlayTone(ZendaRa.ToneType.UI_Click);
				    ZendaRa.Singleton<ZendaRa.ContextManager>.Instance.Pop();
			    });


			    close.onClick.AddListener (delegate() {
                    ZendaRa.AudioManager.Instance.PlayTone(ZendaRa.ToneType.UI_Click);
                    // Close throws away the edits by restoring the lineup from when the view
                    // opened. When that lineup was empty nothing is restored, and the edits stay.
                    if(currentList.Count > 0)
                    {
                        StrategyGameData.Instance.fightCandidateConfig.FightCandidateList = currentList;
                    }
				    ZendaRa.Singleton<ZendaRa.ContextManager>.Instance.Pop();
			    });
	    }

        /// <summary>
        /// 生成已经解锁的角色
        /// </summary>
        private void CreateSelectGroup()
        {
            var characterDataList = StrategyGameData.Instance.characterDataConfig.characterDataList;
            var currentFightList = StrategyGameData.Instance.fightCandidateConfig.FightCandidateList;
            bool isCandidate = false;
            // The loop stops two short of the count, so the last two entries never get an item.
            // With 10 characters, only indices 0 to 7 are shown.
            for (int i = 0; i < characterDataList.Count - 2; i++)
            {
                var characterData = characterDataList[i];

                // candidate 是一个标志位，用于判断该角色是否已经被选中
                isCandidate = false;

                var go = ZendaRa.ResourceManager.Instance.GetObjectFromPool(prefabPath, true, 5, typeof(FightCharacterSelectItem), false);
                go.transform.SetParent(UnlockArmyPanel);
                go.transform.localScale = Vector3.one;

                var script = go.GetComponent<FightCharacterSelectItem>();
                // Dictionary.Add throws on a duplicate Id, so each character id must appear only
                // once in characterDataList.
                selectItemDictionary.Add(characterData.Id, script);

                // Only unlocked characters can be marked Selected. A locked id in the saved list
                // still shows Locked here, while CreateCandidateGround still gives it a lineup
                // item.
                if (characterData.Unlock)
                {
                    // 用于判断该角色是否已经被选中
                    for (int j = 0; j < currentFightList.Count; j++)
                    {
                        if (characterData.Id == currentFightList[j])
                        {
                            isCandidate = true;
                            break;
                        }
                    }

                    if(isCandidate)
                    {
                        script.Init(characterData.Id, FightCharacterSelectItem.FightCharacterSelectItemStatus.Selected, OnItemButtonClick);
                    }
                    else
                    {
                        script.Init(characterData.Id, FightCharacterSelectItem.FightCharacterSelectItemStatus.UnSelected, OnItemButtonClick);
                    }

                }
                else
                {
                    script.Init(characterData.Id, FightCharacterSelectItem.FightCharacterSelectItemStatus.Locked, OnItemButtonClick);
                }
            }
        }

        /// <summary>
        /// 根据当前选择中的角色，生成对应的角色图标
        /// </summary>
        private void CreateCandidateGround()
        {
            var fightCandidateList = StrategyGameData.Instance.fightCandidateConfig.FightCandidateList;

            // One Candidate item is made per saved id, in saved order, and that order becomes the
            // slot order.
            for (int i = 0; i < fightCandidateList.Count; i++)
            {
                var go = ZendaRa.ResourceManager.Instance.GetObjectFromPool(prefabPath, true, 5, typeof(FightCharacterSelectItem), false);
                FightCharacterSelectItem candidateItem = go.GetComponent<FightCharacterSelectItem>();
                candidateItem.Init(fightCandidateList[i], FightCharacterSelectItem.FightCharacterSelectItemStatus.Candidate, OnItemButtonClick);

                candidateItemList.Add(candidateItem);
            }

        }

        /// <summary>
        /// 回调函数
        /// </summary>
        /// <param name="fsi"></param>
        private void OnItemButtonClick(FightCharacterSelectItem fsi)
        {
            // Panel items and lineup items share this callback, and the clicked item's status
            // tells which area it came from.
            switch (fsi.Status)
            {
                case FightCharacterSelectItem.FightCharacterSelectItemStatus.Locked:
                    {
                        ZendaRa.AudioManager.Instance.PlayTone(ZendaRa.ToneType.bunengdian);
                        break;
                    }
                // The click came from the lineup. The matching panel item is found by id and reset
                // to UnSelected, and the clicked candidate, found by reference, goes back to the
                // pool.
                case FightCharacterSelectItem.FightCharacterSelectItemStatus.Candidate:
                    {
                        ZendaRa.AudioManager.Instance.PlayTone(ZendaRa.ToneType.UI_Click);
                        if (selectItemDictionary.ContainsKey(fsi.CharacterId))
                        {
                            selectItemDictionary[fsi.CharacterId].RefreshStatus(FightCharacterSelectItem.FightCharacterSelectItemStatus.UnSelected);
                        } else
                        {
                            Debug.LogError("字典中不含有" + fsi.CharacterId);
                        }
                        
                        for(int i = 0; i < candidateItemList.Count ; i++)
                        {
                            if(candidateItemList[i] == fsi)
                            {
                                ZendaRa.ResourceManager.Instance.ReturnObjectToPool(fsi.gameObject);
                                candidateItemList.RemoveAt(i);
                                break;
                            }
                        }
                        RefreshCandidateItemShow();
                        break;
                    }
                // The click came from the panel. Its lineup counterpart is found by CharacterId,
                // not by reference, because it is a separate pooled object.
                case FightCharacterSelectItem.FightCharacterSelectItemStatus.Selected:
                    {
                        ZendaRa.AudioManager.Instance.PlayTone(ZendaRa.ToneType.UI_Click);
                        fsi.RefreshStatus(FightCharacterSelectItem.FightCharacterSelectItemStatus.UnSelected);

                        for(int i = 0; i < candidateItemList.Count ; i++)
                        {
                            if(candidateItemList[i].CharacterId == fsi.CharacterId)
                            {
                                ZendaRa.ResourceManager.Instance.ReturnObjectToPool(candidateItemList[i].gameObject);
                                candidateItemList.RemoveAt(i);
                                break;
                            }
                        }
                        RefreshCandidateItemShow();

                        break;
                    }
                case FightCharacterSelectItem.FightCharacterSelectItemStatus.UnSelected:
                    {
                        // With 8 candidates already in the lineup, a refusal tone plays and the
                        // method returns before anything changes, so the fight list is not
                        // rewritten.
                        if (candidateItemList.Count >= 8)
                        {
                            ZendaRa.AudioManager.Instance.PlayTone(ZendaRa.ToneType.bunengdian);
                            return;
                        }
                        
                        ZendaRa.AudioManager.Instance.PlayTone(ZendaRa.ToneType.UI_Click);
                        fsi.RefreshStatus(FightCharacterSelectItem.FightCharacterSelectItemStatus.Selected);

                        var go = ZendaRa.ResourceManager.Instance.GetObjectFromPool(prefabPath, true, 5, typeof(FightCharacterSelectItem),false);
                        FightCharacterSelectItem candidateItem = go.GetComponent<FightCharacterSelectItem>();
                        candidateItem.Init(fsi.CharacterId, FightCharacterSelectItem.FightCharacterSelectItemStatus.Candidate, OnItemButtonClick);

                        // The new candidate is appended, so it takes the next free slot: with 3
                        // candidates it goes to itemSlotList[3].
                        candidateItemList.Add(candidateItem);
                        RefreshCandidateItemShow();
                        break;
                    }
                default:
                    break;
            }
        }

        /// <summary>
        /// 用于刷新 ”已出战队伍展示区“ 的图标
        /// </summary>
        private void RefreshCandidateItemShow()
        {
            // The list is rebuilt from candidateItemList order on every call, so a candidate's
            // slot is its index. Removing index 1 of 4 moves the last two one slot to the left.
            List<string> currentFightList = new List<string>();

            for (int i = 0 ; i < candidateItemList.Count ; i++)
            {
                candidateItemList[i].transform.SetParent(CombatlineUpPanel);
                candidateItemList[i].transform.localScale = Vector3.one;

                // This needs itemSlotList to hold at least as many entries as candidateItemList,
                // because slot i is indexed directly.
                candidateItemList[i].transform.position = itemSlotList[i].transform.position;

                // On lineup icons, the second and third children of the item's first child are
                // hidden by scaling them to zero.
                candidateItemList[i].transform.GetChild(0).GetChild(1).localScale = Vector3.zero;
                candidateItemList[i].transform.GetChild(0).GetChild(2).localScale = Vector3.zero;

                currentFightList.Add(candidateItemList[i].CharacterId);
            }

            // 更新 StrategyGameData 中记录的角色信息
            if (currentFightList.Count >= 0)
            {
                StrategyGameData.Instance.fightCandidateConfig.FightCandidateList = currentFightList;
            }

        }
}
