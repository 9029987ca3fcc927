/*
 * Animates one pooled coin or diamond from a drop point to its UI counter, then returns itself to
 * the pool. Init places the item and picks a path from the dropping character's type. The fly
 * coroutines read the counter positions cached by DropPackManager.Instance, and Hide releases the
 * object when the move ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ZendaRa;
using DG.Tweening;
/// <summary>
/// 包含金币和钻石
/// </summary>
public class GoldItem : PoolObject
{
    private float flyWaitTime;
    private GameCashType cashType;

    public override void InitOnce()
    {
        base.InitOnce();
    }

    public void Init(Vector3 startPosition, Vector3 endPosition, float flyWaitTime, GameCashType cashType, CharacterType characterType)
    {
        this.flyWaitTime = flyWaitTime;
        this.cashType = cashType;

        gameObject.SetActive(true);
        transform.position = startPosition;
        // Ground drops first hop to endPosition over 0.5 s and then wait flyWaitTime; Sky drops
        // ignore both values.
        if (characterType != CharacterType.Sky)
        {
            transform.DOJump(endPosition, 0.3f, 1, 0.5f);
            StartCoroutine(Fly_Ground());
        }
        else
        {
            StartCoroutine(Fly_Sky());
        }
    }

    private IEnumerator Fly_Sky()
    {
        yield return new WaitForSeconds(0.05f);
        if (cashType == GameCashType.DIAMOND)
        {
            // The cached screen point is converted back to world space and pinned to z = -2.
            transform.DOMove(Camera.main.ScreenToWorldPoint(DropPackManager.Instance.UI_diamond_position).ModifyAxis(Axis.Z, -2f), 0.7f);
        }
        else
        {
            transform.DOMove(Camera.main.ScreenToWorldPoint(DropPackManager.Instance.UI_gold_position).ModifyAxis(Axis.Z, -2f), 0.7f);
        }
        // Hide waits the same 0.7 s as the move, so the object vanishes as it reaches the counter.
        StartCoroutine(Hide());
    }

    private IEnumerator Fly_Ground()
    {
        yield return new WaitForSeconds(flyWaitTime);
        if (cashType == GameCashType.DIAMOND)
        {
            transform.DOMove(Camera.main.ScreenToWorldPoint(DropPackManager.Instance.UI_diamond_position).ModifyAxis(Axis.Z, -2f), 0.7f);
        }
        else
        {
            transform.DOMove(Camera.main.ScreenToWorldPoint(DropPackManager.Instance.UI_gold_position).ModifyAxis(Axis.Z, -2f), 0.7f);
        }
        StartCoroutine(Hide());
    }

    private IEnumerator Hide()
    {
        yield return new WaitForSeconds(0.7F);
        gameObject.SetActive(false);
        ResourceManager.Instance.ReturnObjectToPool(gameObject);
    }
}
