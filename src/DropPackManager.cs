/*
 * Spawns the coins and diamonds that a defeated character drops and credits their value to the
 * player's profile. CreateDropPack picks at most one entry of the character's drop package with a
 * weighted roll. It starts GiveMoney to credit the full amount after a delay, and pulls up to
 * seven pooled GoldItem visuals that fly toward the on-screen counters. Those counters' screen
 * positions are cached in public fields that GoldItem reads through Instance, and the running
 * totals last until Clear.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ZendaRa;
using ZendaRa.StrategyGameKit;
using DG.Tweening;

/// <summary>
/// 管理掉落物品(金币钻石等)
/// </summary>
public class DropPackManager : MonoBehaviour
{
    public static DropPackManager Instance;

    [SerializeField, Header("Item飞行路径半径(相对Player一定范围): unit")]
    private const float radius = 0.6f;

    [SerializeField, Header("Item飞行时间最小值"), Range(1, 2)]
    private const float flyTime_min = 1;

    [SerializeField, Header("Item飞行时间最大值"), Range(1, 2)]
    private const float flyTime_max = 1.3f;

    private Character character;
    private float chanceRemain = 0.0f;
    private float randomAngle = 0.0f, randomRadius = 0.0f;
    private int totalGold = 0;
    private int totalDiamond = 0;

    private GameObject dropItemObject;
    private GoldItem goldItem;

    public Vector3 UI_diamond_position = Vector3.zero;
    public Vector3 UI_gold_position = Vector3.zero;
    private Transform UI_diamond, UI_gold;

    /// <summary>
    /// Resets only the running totals; amounts already added to the profile stay.
    /// </summary>
    public void Clear()
    {
        totalGold = 0;
        totalDiamond = 0;
    }

    public int GetTotalGold()
    {
        return totalGold;
    }

    public int GetTotalDiamond()
    {
        return totalDiamond;
    }

    private void Awake()
    {
        Instance = this;
        totalGold = 0;
        totalDiamond = 0;
        UI_diamond_position = Vector3.zero;
        UI_gold_position = Vector3.zero;
    }

    /// <summary>
    /// 参数：死亡角色角、位置
    /// 功能：实例化物品至候选点池
    /// </summary>
    public void CreateDropPack(Character character, Vector3 characterPosition)
    {
        // Resolved on the first drop only: the counter's world position becomes a screen point
        // with z set to -2, which GoldItem later converts back into a world target.
        if(UI_diamond == null)
        {
            UI_diamond = GameObject.FindWithTag("UIRoot").transform.Find("FightView/endless/box_diamond");
            UI_diamond_position = UI_diamond.position;
            UI_diamond_position = Camera.main.WorldToScreenPoint(UI_diamond_position);
            UI_diamond_position = new Vector3(UI_diamond_position.x, UI_diamond_position.y, -2f);
        }
        if(UI_gold == null)
        {
            UI_gold = GameObject.FindWithTag("UIRoot").transform.Find("FightView/endless/box_gold");
            UI_gold_position = UI_gold.position;
            UI_gold_position = Camera.main.WorldToScreenPoint(UI_gold_position);
            UI_gold_position = new Vector3(UI_gold_position.x, UI_gold_position.y, -2f);
        }

        // The dictionary indexer throws if the character's dropPackageId has no entry.
        DropPackageData dropPackData = StrategyGameData.Instance.dropPackageConfig.dropPackageDataDictionary[character.NPCData.dropPackageId];
        chanceRemain = UnityEngine.Random.Range(0.0f, 1.0f);
        // Cumulative weighted pick: each miss subtracts that entry's chance from the roll. With
        // chances 0.3 and 0.5 and a roll of 0.6, the first misses (leaving 0.3) and the second
        // wins (0.3 < 0.5). If the chances sum to less than one, a high roll drops nothing.
        for (int i = 0; i < dropPackData.dropItemList.Count; i++)
        {
            if(chanceRemain<dropPackData.dropItemList[i].chance)
            {
                // The full currency amount is credited, however many icons are shown.
                StartCoroutine(GiveMoney(dropPackData.dropItemList[i]));

                int listCount = dropPackData.dropItemList[i].currency;
                // Only the visuals are capped: a currency of 20 shows 7 icons, and zero or less
                // shows none.
                listCount = Mathf.Clamp(listCount, 0, 7);
                for (int j = 0; j < listCount; j++)
                {
                    // The random landing point lies in a flattened ellipse: up to radius sideways
                    // and half that vertically.
                    randomAngle = UnityEngine.Random.Range(0.0f, Mathf.PI * 2);
                    randomRadius = UnityEngine.Random.Range(0.0f, radius);
                    // Any type other than DIAMOND uses the gold prefab and sound.
                    if (dropPackData.dropItemList[i].cashType == GameCashType.DIAMOND)
                    {
                        dropItemObject =
                            ResourceManager.Instance.GetObjectFromPool(
                                "Prefab/Particle/prefab/ui/Diamond_rotation", true, 1, typeof(GoldItem), false);
                        AudioManager.Instance.PlayTone(ToneType.diaoluozuanshi);
                    }
                    else
                    {
                        dropItemObject =
                            ResourceManager.Instance.GetObjectFromPool(
                                "Prefab/Particle/prefab/ui/Gold_rotation", true, 1, typeof(GoldItem), false);
                        AudioManager.Instance.PlayTone(ToneType.diaojinbi);
                    }
                    // Each item starts one unit above the character and hops to the random point
                    // before flying to its counter.
                    goldItem = dropItemObject.GetComponent<GoldItem>();
                    // randomRadius - radius is never positive, so the wait runs from 1.0 (at the rim) down
                    // to about 0.82 (at the centre).
                    goldItem.Init(new Vector3(characterPosition.x, characterPosition.y + 1, -2f), characterPosition + new Vector3(randomRadius * Mathf.Cos(randomAngle), randomRadius * Mathf.Sin(randomAngle) / 2, -2f), 1.0f + (flyTime_max - flyTime_min) * (randomRadius - radius), dropPackData.dropItemList[i].cashType, character.CharacterData.selfType);
                }
                // Only the first winning entry drops.
                break;
            }
            else
            {
                chanceRemain = chanceRemain - dropPackData.dropItemList[i].chance;
            }
        }
    }

    private IEnumerator GiveMoney(DropItem dropItem)
    {
        yield return new WaitForSeconds(1.5f);
        // A cash type that is neither DIAMOND nor GOLD credits nothing; each credited branch posts
        // its change event so listeners can refresh.
        if (dropItem.cashType == GameCashType.DIAMOND)
        {
            StrategyGameData.Instance.profile.Diamond += dropItem.currency;
            totalDiamond += dropItem.currency;
            Singleton<XJEventManager>.Instance.PostNotification(XJEventType.CHANGE_DIAMOND, this, EventArgs.Empty);
        }
        if (dropItem.cashType == GameCashType.GOLD)
        {
            StrategyGameData.Instance.profile.Gold += dropItem.currency;
            totalGold += dropItem.currency;
            Singleton<XJEventManager>.Instance.PostNotification(XJEventType.CHANGE_GOLD, this, EventArgs.Empty);
        }
    }

}
