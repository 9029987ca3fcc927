/*
 * Builds a horizontal carousel of character models for a menu and turns mouse input into slides
 * and taps on it. LoadObjects makes one copy per displayed character, with unlocked ones first and
 * each group ordered by sort id, and lays the copies out as a ring around x = 0. Each frame,
 * Update moves items that leave the [minShift, maxShift] band to the other end of the row. It also
 * tweens this container by whole slots on drags or taps, and rescales and lowers items by their
 * distance from the centre. Tween callbacks snap the container and derive currentSelectIndex from
 * its x, while moveComplete blocks new slides during a tween. TeamCosplay swaps one item for a
 * fresh copy in place.
 */
using UnityEngine;
using System.Collections.Generic;
using ZendaRa.StrategyGameKit;
using DG.Tweening;
using ZendaRa;

public class PlayerScrollHelper : MonoBehaviour
{
    private List<CharacterData> characterDataList;
    /// <summary>
    /// Ring order used for layout, wrapping and selection: the sorted unlocked items followed by
    /// the sorted locked items. An item's ItemIndex equals its position here.
    /// </summary>
    private List<CharacterSelectItem> itemList;
    private List<CharacterSelectItem> itemUnlockList;
    private List<CharacterSelectItem> itemLockList;
    /// <summary>
    /// World x bounds. An item whose x leaves this range is moved next to its neighbour on the
    /// other side of the ring.
    /// </summary>
    private float minShift;
    private float maxShift;
    /// <summary>
    /// Pointer position and time at the last drag step, used to measure drag distance and speed.
    /// </summary>
    private Vector3 lastPosition;
    private float lastTime;
    /// <summary>
    /// Copy of currentSelectIndex set when a tween finishes and passed to HideOtherCharacterUi
    /// before the next move.
    /// </summary>
    private int lastSelectIndex;
    private CharacterSelectItem lastSelectItem;
    private float slideTime;
    private float mouseDownTime;
    /// <summary>
    /// Pointer time and position at button press, used on release to tell a tap from a slide.
    /// </summary>
    private Vector3 mouseDownPos;
    private bool isSlide;
    private bool isClick;
    private int currentSelectIndex;

    /// <summary>
    /// Pixels the pointer must move horizontally before a drag triggers a slide.
    /// </summary>
    private float minMoveGap = 50;
    /// <summary>
    /// World distance between neighbouring items. Container moves and selection indices are whole
    /// multiples of it.
    /// </summary>
    private float itemHorizontalSpace = 3.5f;
    /// <summary>
    /// False while a slide tween runs. Drags and pointer-down hit tests are ignored until the tween
    /// callback sets it back.
    /// </summary>
    private bool moveComplete = true;
    /// <summary>
    /// Items farther than this from world x = 0 keep their last scale and height.
    /// </summary>
    private float maxScaleDistance = 35;
    private float scaleFractor = 1.5f;
    private float lowPositionY = -1.7f;
    private float moveDuration = 0.5f;
    public int CurrentSelectIndex
    {
        get { return currentSelectIndex; }
        set { currentSelectIndex = value; }
    }


    /// <summary>
    /// LoadObjects must run first because GetCurrentIndex and UnlockOrUpgrade index into itemList.
    /// Both also need at least one displayed character, since they read itemList[0].
    /// </summary>
    private void Start()
    {
        LoadObjects();
        GetCurrentIndex();
        UnlockOrUpgrade();
        StartCoroutine(itemList[CurrentSelectIndex].CountAnimationStop(0));
    }

    //加载角色并给角色添加ITEM脚本，其他脚本删除
    public void LoadObjects()
    {
        itemList = new List<CharacterSelectItem>();
        itemUnlockList = new List<CharacterSelectItem>();
        itemLockList = new List<CharacterSelectItem>();
        characterDataList = StrategyGameData.Instance.characterDataConfig.characterDataList;
        int index = 0;
        for (int i = 0; i < characterDataList.Count; i++)
        {
            if (characterDataList[i].Unlock && characterDataList[i].isMianViewDisplay)//读取解锁的角色
            {
                // Prefab path under Resources is Prefab/Character/ plus the character's resource
                // file name.
                string itemPath = "Prefab/Character/" + characterDataList[i].resourceFileName;
                GameObject item = Resources.Load(itemPath) as GameObject;
                // Display level is the stored Level + 1. Level 1 uses skin "1", and higher levels
                // use the grow entry keyed by id plus the level padded to three digits: stored
                // Level 4 gives level 5 and the key suffix "005".
                int level = StrategyGameData.Instance.characterDataConfig.characterDataDictionary[characterDataList[i].Id].Level + 1;
                string mLevel = level.ToString("D3");
                if (level >= 2)
                {
                    string skinName = StrategyGameData.Instance.characterGrowDataConfig.characterGrowDataDictionary[characterDataList[i].Id + mLevel].skeletonName;
                    // The skin is written to the loaded prefab before Instantiate, so the copy
                    // starts with that skin.
                    item.transform.Find("Skeleton").GetComponent<Spine.Unity.SkeletonAnimation>().initialSkinName = skinName;
                }
                else
                {
                    item.transform.Find("Skeleton").GetComponent<Spine.Unity.SkeletonAnimation>().initialSkinName = "1";
                }
                GameObject menuPlayer = Instantiate(item);
                menuPlayer.transform.SetParent(transform);
                // Unlocked characters idle with IDLE0, and locked ones in the second pass use
                // IDLE2.
                menuPlayer.transform.Find("Skeleton").GetComponent<Spine.Unity.SkeletonAnimation>().AnimationName = "IDLE0";
                // Removes the movement, Character, hurt box, animation bridge and skeleton utility
                // components, then every Collider2D in the hierarchy, before the
                // CharacterSelectItem is added. Unity performs these Destroy calls at the end of
                // the frame.
                Destroy(menuPlayer.GetComponent<IdleMovement>());
                Destroy(menuPlayer.GetComponent<DeathMovement>());
                Destroy(menuPlayer.GetComponent<DamageMovement>());
                Destroy(menuPlayer.GetComponent<DodgeMovement>());
                Destroy(menuPlayer.GetComponent<AttackMovement>());
                Destroy(menuPlayer.GetComponent<GroundMovement>());
                Destroy(menuPlayer.GetComponent<Character>());
                Destroy(menuPlayer.transform.Find("Skeleton").GetComponent<CharacterHurtBox>());
                Destroy(menuPlayer.transform.Find("Skeleton").GetComponent<AnimationBridge>());
                Destroy(menuPlayer.transform.Find("Skeleton").GetComponent<Spine.Unity.SkeletonUtility>());
                Collider2D[] cols = menuPlayer.transform.GetComponentsInChildren<Collider2D>();
                for (int j = 0; j < cols.Length; j++)
                {
                    Destroy(cols[j]);
                }

                CharacterSelectItem menuPlayerItem = menuPlayer.AddComponent<CharacterSelectItem>();
                // The creation index passed here is replaced by ItemIndex after sorting. The last
                // argument marks the item as unlocked.
                menuPlayerItem.Init(SelectItemType.Character, index, characterDataList[i].MainViewSortId, characterDataList[i].Id, true);
                itemUnlockList.Add(menuPlayerItem);
                index++;
            }
        }

        for (int i = 0; i < characterDataList.Count; i++)
        {
            if (!characterDataList[i].Unlock && characterDataList[i].isMianViewDisplay)//读取未解锁的角色
            {
                string itemPath = "Prefab/Character/" + characterDataList[i].resourceFileName;
                GameObject item = Resources.Load(itemPath) as GameObject;
                // Locked heroes use stored Level + 1 too, as unlocked ones do.
                int level = StrategyGameData.Instance.characterDataConfig.characterDataDictionary[characterDataList[i].Id].Level + 1;
                string mLevel = level.ToString("D3");
                if (level >= 2)
                {
                    string skinName = StrategyGameData.Instance.characterGrowDataConfig.characterGrowDataDictionary[characterDataList[i].Id + mLevel].skeletonName;
                    item.transform.Find("Skeleton").GetComponent<Spine.Unity.SkeletonAnimation>().initialSkinName = skinName;
                }
                else
                {
                    item.transform.Find("Skeleton").GetComponent<Spine.Unity.SkeletonAnimation>().initialSkinName = "1";
                }
                GameObject menuPlayer = Instantiate(item);
                menuPlayer.transform.SetParent(transform);
                menuPlayer.transform.Find("Skeleton").GetComponent<Spine.Unity.SkeletonAnimation>().AnimationName = "IDLE2";

                Destroy(menuPlayer.GetComponent<IdleMovement>());
                Destroy(menuPlayer.GetComponent<DeathMovement>());
                Destroy(menuPlayer.GetComponent<DamageMovement>());
                Destroy(menuPlayer.GetComponent<DodgeMovement>());
                Destroy(menuPlayer.GetComponent<AttackMovement>());
                Destroy(menuPlayer.GetComponent<GroundMovement>());
                Destroy(menuPlayer.GetComponent<Character>());
                Destroy(menuPlayer.transform.Find("Skeleton").GetComponent<CharacterHurtBox>());
                Destroy(menuPlayer.transform.Find("Skeleton").GetComponent<AnimationBridge>());
                Destroy(menuPlayer.transform.Find("Skeleton").GetComponent<Spine.Unity.SkeletonUtility>());
                Collider2D[] cols = menuPlayer.transform.GetComponentsInChildren<Collider2D>();
                for (int j = 0; j < cols.Length; j++)
                {
                    Destroy(cols[j]);
                }
                CharacterSelectItem menuPlayerItem = menuPlayer.AddComponent<CharacterSelectItem>();
                // Same construction as the unlocked pass, but the item is flagged locked, and
                // index continues counting from where the unlocked pass stopped.
                menuPlayerItem.Init(SelectItemType.Character, index, characterDataList[i].MainViewSortId, characterDataList[i].Id, false);
                itemLockList.Add(menuPlayerItem);
                index++;
            }
        }
        // Sorting each group by sortId and then appending locked after unlocked fixes the ring
        // order, so every unlocked item comes before any locked one.
        itemUnlockList.Sort((x, y) => { return x.sortId.CompareTo(y.sortId); });
        itemLockList.Sort((x, y) => { return x.sortId.CompareTo(y.sortId); });
        for (int i = 0; i < itemUnlockList.Count; i++)
        {
            itemList.Add(itemUnlockList[i]);
        }
        for (int i = 0; i < itemLockList.Count; i++)
        {
            itemList.Add(itemLockList[i]);
        }

        // Items from the second half of the list are placed to the left of zero, giving a ring
        // centred on item 0. With 5 items and a spacing of 3.5, halfCount = 2, so indices 3 and 4 go
        // to -7 and -3.5, and 0, 1 and 2 go to 0, 3.5 and 7.
        int halfCount = itemList.Count / 2;
        for (int i = 0; i < itemList.Count; i++)
        {
            // Renumbers items to their sorted positions, which the index arithmetic in the tween
            // callbacks relies on.
            itemList[i].ItemIndex = i;
            // Activates the Canvas/Image child of each item.
            itemList[i].transform.Find("Canvas/Image").gameObject.SetActive(true);
            if (i >= itemList.Count - halfCount)
            {
                itemList[i].transform.localPosition = new Vector3(((i - itemList.Count) * itemHorizontalSpace), 0, 0);
            }
            else
            {
                itemList[i].transform.localPosition = new Vector3((i * itemHorizontalSpace), 0, 0);
            }
        }
        // The bounds mirror the initial layout. With 5 items, -5 / 2 truncates to -2, so minShift
        // is -7 and maxShift is 7. With 4 items they are -7 and 3.5, because the even case puts
        // one more item on the left.
        if (itemList.Count % 2 == 0)
        {
            minShift = -itemList.Count / 2 * itemHorizontalSpace;
            maxShift = (itemList.Count / 2 - 1) * itemHorizontalSpace;
        }
        else
        {
            minShift = -itemList.Count / 2 * itemHorizontalSpace;
            maxShift = itemList.Count / 2 * itemHorizontalSpace;
        }
    }

    private void Update()
    {
        // While the main menu view blocks raycasts, the whole frame is skipped, including wrapping
        // and scaling.
        if (HomeSceneMainMenuView.Instance != null && HomeSceneMainMenuView.Instance.isStopRaycast)
        {
            return;
        }
        // An item past minShift is placed one spacing right of its ring predecessor (index i - 1,
        // or the last item when i is 0). An item past maxShift is placed one spacing left of its
        // successor. This keeps the row continuous as the container moves.
        for (int i = 0; i < itemList.Count; i++)
        {
            if (itemList[i].transform.position.x < minShift)
            {
                int j = (i == 0 ? itemList.Count - 1 : i - 1);
                itemList[i].transform.position = new Vector3(itemList[j].transform.position.x + itemHorizontalSpace, itemList[i].transform.position.y, itemList[i].transform.position.z);
            }
            else if (itemList[i].transform.position.x > maxShift)
            {
                int j = (i == itemList.Count - 1 ? 0 : i + 1);
                itemList[i].transform.position = new Vector3(itemList[j].transform.position.x - itemHorizontalSpace, itemList[i].transform.position.y, itemList[i].transform.position.z);
            }
        }

        // A press records both the drag reference and the tap reference.
        if (Input.GetMouseButtonDown(0))
        {
            lastPosition = Input.mousePosition;
            lastTime = Time.time;
            mouseDownTime = Time.time;
            mouseDownPos = Input.mousePosition;

            if (moveComplete)
            {
                // Hit-tests the pointer's world point only when no slide is running, and
                // lastSelectItem is taken from the first collider found.
                Collider2D[] col = Physics2D.OverlapPointAll(Camera.main.ScreenToWorldPoint(Input.mousePosition));
                if (col.Length > 0)
                {
                    for (int i = 0; i < col.Length; i++)
                    {
                        CharacterSelectItem token = col[0].GetComponent<CharacterSelectItem>();
                        lastSelectItem = token;
                    }
                }
            }
        }
        else if (Input.GetMouseButton(0))
        {
            // Distance is measured from lastPosition, which the tween callback resets, so a held
            // drag can trigger another slide after each one finishes.
            float distanceX = Mathf.Abs(Input.mousePosition.x - lastPosition.x);
            if (distanceX > minMoveGap && moveComplete)
            {
                moveComplete = false;
                // Speed in pixels per second decides the slot count: it is cast to int, divided by
                // 200 and clamped to 1–3. For example, 300 pixels in 0.25 s is 1200 px/s, giving 6
                // and so 3 slots, while 60 pixels in 0.5 s gives 0 and so 1 slot.
                float slidingSpeed = distanceX / Mathf.Abs(Time.time - lastTime);
                int direction = (Input.mousePosition.x > lastPosition.x) ? 1 : -1;
                int slotCount = (int)slidingSpeed / 200;
                int slotsRight = direction * Mathf.Clamp(slotCount, 1, 3);
                // The background is moved by the same slot count with the opposite sign.
                BgModelMove.Instance.ModelMove(-slotsRight);
                // Hides the UI of the character that was centred before the move.
                itemList[currentSelectIndex].HideOtherCharacterUi(lastSelectIndex);
                // Dragging right moves the container right by whole slots, which brings items from
                // the left toward the centre.
                transform.DOMoveX(transform.position.x + slotsRight * itemHorizontalSpace, moveDuration).OnComplete(() =>
                {

                moveComplete = true;
                // Snaps x to a multiple of the spacing by truncating toward zero, then maps it to
                // an index. For example, x = -7 gives 2, and x = 3.5 gives -1, which the check
                // below turns into count - 1.
                transform.position = new Vector3((int)(transform.position.x / itemHorizontalSpace) * itemHorizontalSpace, transform.position.y, 0);
                int newIndex = ((int)(-transform.position.x / itemHorizontalSpace)) % itemList.Count;
                if (newIndex < 0)
                {
                    newIndex += itemList.Count;
                }
                CurrentSelectIndex = newIndex;
                lastSelectIndex = CurrentSelectIndex;
                UnlockOrUpgrade();
                if (itemList[CurrentSelectIndex].isUnlock)
                {
                    // Only unlocked characters get CountAnimationStop(1) after arriving.
                    StartCoroutine(itemList[CurrentSelectIndex].CountAnimationStop(1));
                }
                lastPosition = Input.mousePosition;
                });
                // lastTime is reset as soon as the slide starts, while lastPosition is reset only
                // when the slide ends.
                lastTime = Time.time;
            }

        }
        else if (Input.GetMouseButtonUp(0))
        {
            // A release counts as a tap only if the button was held no longer than 0.2 s and the
            // pointer moved at most 1 pixel horizontally from the press point.
            slideTime = Mathf.Abs(Time.time - mouseDownTime);
            float distanceX = Mathf.Abs(Input.mousePosition.x - mouseDownPos.x);
            if (slideTime > 0.2f)
            {
                isSlide = true;
            }
            else
            {
                isSlide = false;
            }
            if (distanceX > 1f)
            {
                isClick = false;
            }
            else
            {
                isClick = true;
            }
            // The loop handles the first collider under the pointer and then breaks, so any others
            // are not examined.
            Collider2D[] col = Physics2D.OverlapPointAll(Camera.main.ScreenToWorldPoint(Input.mousePosition));
            if (col.Length > 0)
            {
                for (int i = 0; i < col.Length; i++)
                {
                    CharacterSelectItem token = col[i].GetComponent<CharacterSelectItem>();
                    lastSelectItem = token;
                    if (token != null && token.itemType == SelectItemType.Character && lastSelectItem == token && !isSlide && isClick)
                    {

                        // Tapping the centred character opens the upgrade screen if its data says
                        // it is unlocked, and the unlock screen otherwise. TeamCosplay is passed
                        // so the upgrade screen can rebuild the model.
                        if (token.ItemIndex == currentSelectIndex)
                        {
                            if (StrategyGameData.Instance.characterDataConfig.characterDataDictionary[token.CharacterId].Unlock)
                            {                               
                                Singleton<ContextManager>.Instance.Push(new UpgradePlayerContext(token, TeamCosplay));
                            }
                            else
                            {
                                Singleton<ContextManager>.Instance.Push(new UnlockPlayerContext(token));
                            }
                        }
                        else
                        {
                            // Tapping another character slides it to the centre. dis is the centre
                            // item's local x minus the tapped item's local x, in slots. For
                            // example, a centre item at 0 and a tapped item at 7 give -2, so the
                            // container moves 7 to the left and the background gets +2.
                            int dis = (int)((itemList[currentSelectIndex].transform.localPosition.x - token.transform.localPosition.x) / itemHorizontalSpace);
                            itemList[currentSelectIndex].HideOtherCharacterUi(lastSelectIndex);
                            BgModelMove.Instance.ModelMove(-dis);
                            moveComplete = false;
                            // The tween and its completion match the drag case, except that
                            // lastPosition is not reset.
                            transform.DOMoveX(transform.position.x + dis * itemHorizontalSpace, moveDuration).OnComplete(() =>
                            {
                            moveComplete = true;
                            transform.position = new Vector3((int)(transform.position.x / itemHorizontalSpace) * itemHorizontalSpace, transform.position.y, 0);
                            int newIndex = ((int)(-transform.position.x / itemHorizontalSpace)) % itemList.Count;
                            if (newIndex < 0)
                            {
                                newIndex += itemList.Count;
                            }
                            CurrentSelectIndex = newIndex;
                            lastSelectIndex = CurrentSelectIndex;
                            UnlockOrUpgrade();
                            if (itemList[CurrentSelectIndex].isUnlock)
                            {
                                StartCoroutine(itemList[CurrentSelectIndex].CountAnimationStop(1));
                            }
                            });
                        }
                    }
                    else if (token != null && token.itemType == SelectItemType.Core && lastSelectItem == token && !isSlide && isClick)
                    {
                        // Core, Tower and Player items open their own screens on a tap, and Tower
                        // and Player both open the player information screen.
                        Singleton<ContextManager>.Instance.Push(new UpgradeCoreContext());
                    }
                    else if (token != null && token.itemType == SelectItemType.Tower && lastSelectItem == token && !isSlide && isClick)
                    {
                        Singleton<ContextManager>.Instance.Push(new PlayerInformationContext());
                    }
                    else if (token != null && token.itemType == SelectItemType.Player && lastSelectItem == token && !isSlide && isClick)
                    {
                        Singleton<ContextManager>.Instance.Push(new PlayerInformationContext());
                    }
                    break;
                }
            }
        }

        // Items within maxScaleDistance of world x = 0 shrink linearly with distance d from scale
        // 1.5 and rise from y = -1.7 toward 0. The height factor is 1.1 - 2d/35 clamped to 0..1.
        // For example, d = 3.5 gives scale 1.35 and y ≈ -1.53, and from d = 19.25 onward y is 0.
        for (int i = 0; i < itemList.Count; i++)
        {
            float xDistanceFromCenter = Mathf.Abs(itemList[i].transform.position.x);
            if (xDistanceFromCenter < maxScaleDistance)
            {
                itemList[i].transform.localScale = Vector3.one * scaleFractor * Mathf.Clamp(1 - xDistanceFromCenter / maxScaleDistance, 0, 1);
                float updateY = lowPositionY * Mathf.Clamp(1.1f - xDistanceFromCenter / maxScaleDistance * 2, 0, 1);
                itemList[i].transform.localPosition = new Vector3(itemList[i].transform.localPosition.x, updateY, 0);
            }
        }
    }

    /// <summary>
    /// Shows the action UI of the current item and passes it the item's index.
    /// </summary>
    private void UnlockOrUpgrade()
    {
        itemList[currentSelectIndex].DisplayCurrentCharacterUi(currentSelectIndex);
    }

    /// <summary>
    /// Reads item 0's ItemIndex, which LoadObjects sets to 0, so the carousel starts on the first
    /// item in ring order.
    /// </summary>
    private void GetCurrentIndex()
    {
        currentSelectIndex = itemList[0].ItemIndex;
    }

    /// <summary>
    /// Replaces one carousel item with a fresh copy whose skin matches the character's current
    /// stored level. The copy keeps the old local position, ItemIndex, sortId and id, is always
    /// flagged unlocked, and goes into itemList at the same index, so ring order and selection
    /// arithmetic stay unchanged.
    /// </summary>
    public void TeamCosplay(CharacterSelectItem hsi)
    {
        Vector3 pos = hsi.transform.localPosition;
        int itemIndex = hsi.ItemIndex;
        int sId = hsi.sortId;
        string chId = hsi.CharacterId;
        // The fields needed for the copy are read before Destroy, which Unity carries out at the
        // end of the frame.
        Destroy(hsi.gameObject);
        string itemPath = "Prefab/Character/" + StrategyGameData.Instance.characterDataConfig.characterDataDictionary[chId].resourceFileName;
        GameObject item = Resources.Load(itemPath) as GameObject;
        int level = StrategyGameData.Instance.characterDataConfig.characterDataDictionary[chId].Level + 1;
        string mLevel = level.ToString("D3");
        string skinName = string.Empty;
        // Uses the same level-to-skin rule as LoadObjects: level 1 uses "1", and higher levels
        // look up the id plus the three-digit level.
        if (level <= 1)
        {
            skinName = "1";
        }
        else
        {
            skinName = StrategyGameData.Instance.characterGrowDataConfig.characterGrowDataDictionary[chId + mLevel].skeletonName;
        }
        item.transform.Find("Skeleton").GetComponent<Spine.Unity.SkeletonAnimation>().initialSkinName = skinName;
        GameObject menuPlayer = Instantiate(item);
        menuPlayer.transform.SetParent(transform);
        // The local position is restored after parenting, so the new item sits in the old slot.
        menuPlayer.transform.localPosition = pos;
        menuPlayer.transform.Find("Skeleton").GetComponent<Spine.Unity.SkeletonAnimation>().AnimationName = "IDLE0";
        // The Canvas/Image child is activated here because no layout pass runs over this item
        // afterwards.
        menuPlayer.transform.Find("Canvas/Image").gameObject.SetActive(true);
        Destroy(menuPlayer.GetComponent<IdleMovement>());
        Destroy(menuPlayer.GetComponent<DeathMovement>());
        Destroy(menuPlayer.GetComponent<DamageMovement>());
        Destroy(menuPlayer.GetComponent<DodgeMovement>());
        Destroy(menuPlayer.GetComponent<AttackMovement>());
        Destroy(menuPlayer.GetComponent<GroundMovement>());
        Destroy(menuPlayer.GetComponent<Character>());
        Destroy(menuPlayer.transform.Find("Skeleton").GetComponent<CharacterHurtBox>());
        Destroy(menuPlayer.transform.Find("Skeleton").GetComponent<AnimationBridge>());
        Destroy(menuPlayer.transform.Find("Skeleton").GetComponent<Spine.Unity.SkeletonUtility>());
        Collider2D[] cols = menuPlayer.transform.GetComponentsInChildren<Collider2D>();
        for (int j = 0; j < cols.Length; j++)
        {
            Destroy(cols[j]);
        }
        CharacterSelectItem menuPlayerItem = menuPlayer.AddComponent<CharacterSelectItem>();
        menuPlayerItem.Init(SelectItemType.Character, itemIndex, sId, chId, true);
        itemList.RemoveAt(itemIndex);
        itemList.Insert(itemIndex, menuPlayerItem);
        UpgradePlayerContext upgradePlayerContext = new UpgradePlayerContext(menuPlayerItem, TeamCosplay);
    }
}
