/*
 * Runs a one-time tutorial as a four-step state machine that Update advances. Step one waits for a
 * nearby enemy in stage 1001 and pauses with a pointer and a tip. Step two waits for a click and
 * fires a guided shot. Step three pauses and highlights the first child of box_combat, and step
 * four waits for a click on it. Fields carry objects from the step that creates them to the step
 * that removes them, so the steps must run in order. When every flag is set, completion is stored
 * in PlayerPrefs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ZendaRa;
using ZendaRa.StrategyGameKit;
using DG.Tweening;

/// <summary>
/// 控制引导
/// </summary>
public class GuideManager : MonoBehaviour
{
    /// <summary>
    /// One flag per step, and stepCount must match the four Scene methods.
    /// </summary>
    private List<bool> sceneStepFlagList;
    private int stepCount=4;

    Character guideEnemy;
    Character player;
    GameObject fingerGO;
    GameObject finger;
    BoxCollider2D boxCollider2D;
    Rigidbody2D rigidBody2D;
    GameObject guideTip;

    void Start()
    {
        sceneStepFlagList = new List<bool>();
        for (int i = 0; i < stepCount; i++)
        {
            sceneStepFlagList.Add(false);
        }
    }

    /// <summary>
    /// Runs the first unfinished step each frame, and ends the guide once all four are done.
    /// </summary>
    void Update()
    {
        if (!sceneStepFlagList[0]) Scene1();
        else if (!sceneStepFlagList[1]) Scene2();
        else if (!sceneStepFlagList[2]) Scene3();
        else if (!sceneStepFlagList[3]) Scene4();
        else GuideOver();
    }

    private void Scene1()
    {
        // Triggers only in normal mode on stage "1001" with at least two opponents. The second
        // opponent (index 1) is the guided one, and the step waits until it is within 8 units of
        // the player.
        if (StrategyGameData.Instance.currentGameMode == GameMode.Normal
            &&
            StrategyGameData.Instance.currentStageId.Equals("1001")
            &&
            CharacterLoader.Instance.OpponentTeamList.Count>1)
        {
            guideEnemy = CharacterLoader.Instance.OpponentTeamList[1];
            player = FightSceneManager.Instance.Player;
            if ((guideEnemy.transform.position - player.transform.position).magnitude < 8)
            {
                TimeManager.Instance.Pause(ignoreCountDown: true);
                //起好奇心作用的手指由来
                fingerGO = Resources.Load("Prefab/Gizmo/Finger") as GameObject;
                finger = Instantiate(fingerGO, new Vector3(guideEnemy.transform.position.x-1.1f, guideEnemy.transform.position.y + 1.8f, 0), Quaternion.Euler(new Vector3(0, 0, -30)));
                // Parented to the enemy so the pointer moves with it; fingerGO stays loaded for
                // reuse in Scene3.
                finger.transform.SetParent(guideEnemy.transform);
                //引导提示板
                GameObject guideTip_Prefab= Resources.Load("View/Common/GuideTip") as GameObject;
                guideTip = Instantiate(guideTip_Prefab, GameObject.FindWithTag("UIRoot").transform.Find("FightView"));
                guideTip.transform.position = new Vector3(guideEnemy.transform.position.x, guideEnemy.transform.position.y + 3, 0);
                guideTip.GetComponent<DOTweenAnimation>().DORestart();
                sceneStepFlagList[0] = true;
            }
        }
    }

    private void Scene2()
    {
        // A left click anywhere continues the guide.
        if (Input.GetMouseButtonDown(0))
        {
            TimeManager.Instance.UnPause(ignoreCountDown: true);
            // isGuiding stays on until the guided arrow lands: CharacterHurtBox.Damage clears it on
            // that hit, and CharacterHurtBox.Init when the unit is reused.
            guideEnemy.transform.Find("Skeleton").GetComponent<CharacterHurtBox>().isGuiding = true;
            player.GetComponent<ArmController>().GuideShoot(guideEnemy);
            Destroy(guideTip);
            StartCoroutine(Scene2_WaitForNext());
            //手指消失
            Destroy(finger);

        }
    }

    private IEnumerator Scene2_WaitForNext()
    {
        yield return new WaitForSeconds(0.1f);

        // If no fight candidates exist 0.1 s after the shot, steps three and four are marked done
        // and GuideOver runs on the next frame.
        if (FightView.Instance.fightCandidateList.Count >0)
        {
            sceneStepFlagList[1] = true;
        }
        else
        {
            sceneStepFlagList[1] = true;
            sceneStepFlagList[2] = true;
            sceneStepFlagList[3] = true;
        }
    }

    /// <summary>
    /// Runs in a single frame, because its flag is set at the end, so the mask, canvas and collider
    /// are added only once.
    /// </summary>
    private void Scene3()
    {
        Transform fightViewTf = GameObject.FindWithTag("UIRoot").transform.Find("FightView");
        Transform box_combat = fightViewTf.Find("box_combat");
        Transform GuideMask_tf = fightViewTf.Find("GuideMask");
        GuideMask_tf.gameObject.SetActive(true);
        GuideMask_tf.GetChild(0).GetComponent<DOTweenAnimation>().DOPlayAllById("0");
        //提升层级显示
        Canvas canvas = box_combat.GetChild(0).gameObject.AddComponent<Canvas>();
        canvas.overrideSorting = true;
        canvas.sortingLayerName = "UI";
        canvas.sortingOrder = 100;
        //手指
        finger = Instantiate(fingerGO, new Vector3(box_combat.GetChild(0).position.x, box_combat.GetChild(0).position.y + 1, 0), Quaternion.Euler(new Vector3(0, 0, -90)));
        finger.transform.SetParent(box_combat.GetChild(0));

        // The trigger collider and static Rigidbody2D give Scene4 an area to hit-test with
        // OverlapPoint; the size is in the element's local units.
        boxCollider2D = box_combat.GetChild(0).gameObject.AddComponent<BoxCollider2D>();
        boxCollider2D.size = new Vector2(100, 100);
        boxCollider2D.isTrigger = true;
        rigidBody2D = box_combat.GetChild(0).gameObject.AddComponent<Rigidbody2D>();
        rigidBody2D.bodyType = RigidbodyType2D.Static;
        TimeManager.Instance.Pause(ignoreCountDown: true);
        sceneStepFlagList[2] = true;
    }

    private void Scene4()
    {
        // The mouse position is turned into a world point, so a click counts only inside the
        // collider.
        if (boxCollider2D.OverlapPoint((Camera.main.ScreenToWorldPoint(Input.mousePosition))))
        {
            if (Input.GetMouseButtonDown(0))
            {
                Transform fightViewTf = GameObject.FindWithTag("UIRoot").transform.Find("FightView");
                Transform box_combat = fightViewTf.Find("box_combat");
                Transform GuideMask_tf = fightViewTf.Find("GuideMask");
                Destroy(finger);
                Destroy(boxCollider2D);
                Destroy(rigidBody2D);
                TimeManager.Instance.UnPause(ignoreCountDown: true);
                GuideMask_tf.gameObject.SetActive(false);
                // Removing the added Canvas returns the element to its normal sorting.
                Destroy(box_combat.GetChild(0).gameObject.GetComponent<Canvas>());
                sceneStepFlagList[3] = true;
            }
        }
    }

    private void GuideOver()
    {
        PlayerPrefs.SetString(KeyCenter.GUIDE_IS_OVER, "1");
        // Destroys only this component; the PlayerPrefs key records that the guide is finished.
        Destroy(this);
    }

}
