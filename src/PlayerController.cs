/*
 * Drives the player's horizontal movement and three Spine skeletons: legs, body and bow. Init must
 * run first, because Update and every other method use the animations, Character and speeds it
 * caches. Z/C keys in Update, or LeftMove/RightMove calls, move the character and set the leg
 * animation. Bow animation events start bow charging ("xing") and mark the bow full ("xingle").
 * From then on, the body animation copies the legs every frame. WaitAttackOver puts body and bow
 * back into the non-looping prepare animation and stops charging.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Spine;
using Spine.Unity;
using UnityEngine;
using ZendaRa;
using ZendaRa.StrategyGameKit;

public class PlayerController : MonoBehaviour
{
    public Transform Leg;
    public Transform Body;
    public Transform Bow;

    private ArmController armController;
    private SkeletonAnimation legAnimation;
    private SkeletonAnimation bodyAnimation;
    private SkeletonAnimation bowAnimation;
    private Character character;

    private float speed_forward;
    private float speed_back;

    private const int MAX_HIT = 5;

    private RaycastHit2D[] raycastHit2DArray;

    private int layerMask;

    private string currentMove = string.Empty;

    public bool StartSavePower;

    public float CurrentSaveProgress
    {
        get;set;
    }

    private float currentSaveTime = 0f;

    public bool BowIsFull
    {
        get;set;
    }


    public bool moveBan = false;


    public void Init()
    {
        legAnimation = Leg.GetComponent<SkeletonAnimation>();
        bodyAnimation = Body.GetComponent<SkeletonAnimation>();
        bowAnimation = Bow.GetComponent<SkeletonAnimation>();

        character = GetComponent<Character>();

        // Both speeds come from the global config under keys "100" and "101", so these entries
        // must exist before Init runs.
        speed_forward = StrategyGameData.Instance.globalDataConfig.globalDataDictionary["100"].value;
        speed_back = StrategyGameData.Instance.globalDataConfig.globalDataDictionary["101"].value;

        raycastHit2DArray = new RaycastHit2D[MAX_HIT];

        layerMask = LayerMask.NameToLayer("Opponent");

	    armController = GetComponent<ArmController>();
        moveBan = false;
        bowAnimation.loop = false;

	    // Starts the prepare animation on body and bow, whose Spine events later drive
	    // ActionListener.
	    WaitAttackOver();

	    bowAnimation.state.Event += ActionListener;
    }

private void Update()
    {
        // Key-down and key-up only change the leg animation. The held-key checks below do the
        // actual per-frame movement.
        if (Input.GetKeyDown(KeyCode.Z))
        {
            legAnimation.loop = true;
            legAnimation.AnimationName = "BACK";
        }

        if (Input.GetKeyDown(KeyCode.C))
        {
            legAnimation.loop = true;
            legAnimation.AnimationName = "MOBILE";
        }

        // Speeds are per second, scaled by Time.deltaTime. Backward movement is negative X.
        if (Input.GetKey(KeyCode.Z) && moveBan ==false)
        {
            character.Translate(-speed_back * Time.deltaTime, 0);
        }

        if (Input.GetKey(KeyCode.C) && moveBan == false)
        {
            character.Translate(speed_forward * Time.deltaTime, 0);
        }

        if (Input.GetKeyUp(KeyCode.Z))
        {
            legAnimation.loop = true;
            legAnimation.AnimationName = "IDLE";
        }

        if (Input.GetKeyUp(KeyCode.C))
        {
            legAnimation.loop = true;
            legAnimation.AnimationName = "IDLE";
        }


        // Charge time is clamped to 1 second and cubed, so progress rises slowly at first. For
        // example, 0.5 s gives 0.125, 0.8 s gives 0.512, and 1 s or more gives 1.
        if (StartSavePower)
        {
            currentSaveTime += Time.deltaTime;
            if (currentSaveTime > 1f)
            {
                currentSaveTime = 1f;
            }
            CurrentSaveProgress = currentSaveTime*currentSaveTime*currentSaveTime;
        }

        // MoveBack clears moveBan in the same frame. Setting moveBan blocks key movement above for
        // that frame and gives one frame of backward movement at triple speed.
        if (moveBan)
        {
            MoveBack();
        }

        if (BowIsFull)
        {
            FullBowAnimation();
        }
    }


void MoveBack()
    {
        character.Translate(-speed_back * Time.deltaTime*3, 0);

        moveBan = false;
    }




    /// <summary>
    /// Status 0 sets the BACK animation and moves one frame's distance per call, so continuous
    /// movement needs a call every frame. Status 1 returns the legs to IDLE. currentMove is only
    /// assigned a text.
    /// </summary>
    public void LeftMove(int status)
    {
        if (status == 0)
        {
            legAnimation.loop = true;
            legAnimation.AnimationName = "BACK";

	        if (moveBan == false)
	        {
		        character.Translate(-speed_back * Time.deltaTime, 0);
            }
	        currentMove = "左走  禁止移动: " + moveBan;
        }
        if (status == 1)
        {
            legAnimation.loop = true;
            legAnimation.AnimationName = "IDLE";

            currentMove = "左走离开";
        }
    }


    /// <summary>
    /// Mirrors LeftMove, moving forward with the MOBILE animation.
    /// </summary>
    public void RightMove(int status)
    {
        if (status == 0)
        {
            legAnimation.loop = true;
            legAnimation.AnimationName = "MOBILE";

	        if (moveBan == false)
	        {
                character.Translate(speed_forward*Time.deltaTime, 0);
            }

            currentMove = "右走  禁止移动: " + moveBan;
        }
        if (status == 1)
        {
            legAnimation.loop = true;
            legAnimation.AnimationName = "IDLE";
            currentMove = "右走离开";
        }
    }



    /// <summary>
    /// Subscribed to the bow skeleton's animation events in Init, and switches on the event name.
    /// </summary>
    void ActionListener(TrackEntry trackEntry, Spine.Event e)
    {
	    switch (e.Data.Name)
	    {
            case "xing":
                // Resetting the timer before enabling StartSavePower makes each charge start from
                // zero progress.
                currentSaveTime = 0;
                StartSavePower = true;
                character.Attacks.FinishAttackJudge();
		        armController.AllowShoot = true;
                Singleton<XJEventManager>.Instance.PostNotification(XJEventType.START_LA_GONG, this, EventArgs.Empty);
		        break;
            case "xingle":
	            BowIsFull = true;
                break;
	    }
    }


    /// <summary>
    /// Leg names other than IDLE, MOBILE and BACK leave the body animation unchanged.
    /// </summary>
    void FullBowAnimation()
    {
        if (legAnimation.AnimationName.Equals("IDLE"))
        {
            bodyAnimation.loop = true;
            bodyAnimation.AnimationName = "IDLE";
        }
        else if (legAnimation.AnimationName.Equals("MOBILE"))
        {
            bodyAnimation.loop = true;
            bodyAnimation.AnimationName = "MOBILE";
        }
        else if (legAnimation.AnimationName.Equals("BACK"))
        {
            bodyAnimation.loop = true;
            bodyAnimation.AnimationName = "BACK";
        }
    }



    /// <summary>
    /// Waits for the duration of the animation now on the body's track 0, then loops IDLE on both
    /// body and bow.
    /// </summary>
    IEnumerator WaitPrepareOver()
    {
        yield return new WaitForSeconds(bodyAnimation.state.GetCurrent(0).Animation.duration);

        bodyAnimation.loop = true;
        bodyAnimation.AnimationName = "IDLE";

        bowAnimation.loop = true;
        bowAnimation.AnimationName = "IDLE";
    }

    public void WaitAttackOver()
    {
        // IDLE is assigned first, so the prepare animation below is always set as a change from
        // another name.
        bodyAnimation.AnimationName = "IDLE";
        bowAnimation.AnimationName = "IDLE";

        bodyAnimation.loop = false;
        bodyAnimation.AnimationName = "attack_prepare_bow";

        bowAnimation.loop = false;
        bowAnimation.AnimationName = "attack_prepare_bow";
        StartSavePower = false;
    }
}
