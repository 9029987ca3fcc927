/*
 * Aims a character's arm bones and fires a shot, either at a tapped screen point or at a target
 * character. Update turns new touches into world positions for Shoot. GuideShoot and Shoot both
 * set every arm to the same clamped angle and switch the Spine bones to override. One frame later
 * they set Degree and Speed, reset the player's charge and attack state, block further shots and
 * post a shot-out notification. After 0.1 s the bones are handed back to the animation. Init must
 * run first, because it caches the components and weapon data that these steps read.
 */
using ZendaRa;
using System.Collections.Generic;
using Spine.Unity;
using UnityEngine;
using ZendaRa.StrategyGameKit;
using System;
using System.Collections;

[Serializable]
public class ArmUnit
{
	public Transform arm;
	public float initRotation = 0f;
}

public class ArmController : MonoBehaviour
{
	public List<ArmUnit> armUnitList;
	public float BlendFactor = 0.2f;
	private Vector3 vector;
	private float angle;
	private float deltaTheta;
	private float theta;

	private Character character;
	private AttackData attackData;
	private AttackMovement attackMovement;
	private PlayerController playerController;
	public bool AllowShoot { get; set; }
	public float Degree{get;set;}
	public float Speed{get;set;}
	private WeaponData weaponData;
    private bool gameIsPause;
	    
    public void Init()
	{
		character = GetComponentInParent<Character>();
		attackMovement = GetComponentInParent<AttackMovement>();
		playerController = GetComponent<PlayerController>();
		attackData = StrategyGameData.Instance.attackDataConfig.attackDataDictionary[StrategyGameData.Instance.weaponConfig.weaponDataDictionary[StrategyGameData.Instance.profile.WeaponId].attackId];
		AllowShoot = true;
		weaponData = StrategyGameData.Instance.weaponConfig.weaponDataDictionary[StrategyGameData.Instance.profile.WeaponId];
	}

	void Update()
	{
        // A time scale of 0 is treated as paused, which blocks touch shots below.
        if (Time.timeScale == 0)
        {
            gameIsPause = true;
        }else
        {
            gameIsPause = false;
        }
		for (int i = 0; i < Input.touchCount; i++)
		{
			Touch touchi = Input.GetTouch(i);
			if (touchi.phase == TouchPhase.Began)
			{
				// Touch positions are in screen pixels. Touches at y 200 or lower are ignored, as
				// are touches with x at most 170 and y at least 620.
				if (touchi.position.y > 200&&(touchi.position.x>170||touchi.position.y<620))
				{
					if (AllowShoot&&!gameIsPause&&!FightSceneManager.Instance.GameEnd)
					{
						Shoot(Camera.main.ScreenToWorldPoint(touchi.position));
					}
				}
			}
		}
	}

	public void GuideShoot(Character target)
	{
		vector = (target.AimPoint - armUnitList[0].arm.position).ResetZ();
		// The angle between the offset and its horizontal projection is its elevation, from 0 to
		// 90 degrees: an offset of (3, 3) gives 45.
		angle = Vector3.Angle(new Vector3(vector.x, 0, vector.z), vector);
		// Clamps the angle: aiming up and to the left gives 90, and aiming anywhere downward gives
		// 0.
		if (vector.x < 0 && vector.y > 0) angle = 90;
		if (vector.y < 0) angle = 0;
		
		for (int i = 0; i < armUnitList.Count; i++)
		{
			// Override mode makes the rotation set here win over the Spine animation until
			// ReturnFollow switches the bone back to Follow.
			armUnitList[i].arm.GetComponent<SkeletonUtilityBone>().mode = SkeletonUtilityBone.Mode.Override;
			armUnitList[i].arm.localRotation = Quaternion.Euler(new Vector3(0, 0, angle + armUnitList[i].initRotation));
		}
		// The coroutine applies the shot one frame after the arms are turned.
		StartCoroutine(GuidesShoot(target));
	}

	public void Shoot(Vector3 worldPosition)
	{
		vector = (worldPosition - armUnitList[0].arm.position).ResetZ();
		angle = Vector3.Angle(new Vector3(vector.x, 0, vector.z), vector);
		if (vector.x < 0 && vector.y > 0) angle = 90;
		if (vector.y < 0) angle = 0;
		
		for (int i = 0; i < armUnitList.Count; i++)
		{
			armUnitList[i].arm.GetComponent<SkeletonUtilityBone>().mode = SkeletonUtilityBone.Mode.Override;
			armUnitList[i].arm.localRotation = Quaternion.Euler(new Vector3(0, 0, angle + armUnitList[i].initRotation));
		}
		StartCoroutine(Shoot());
	}

	IEnumerator GuidesShoot(Character target)
	{
		yield return null;
		// A guided shot is raised 11 degrees above the aiming angle.
		Degree = angle + 11;
		// The terms reduce to throwSpeed_max + 1: with a minimum of 5 and a maximum of 15, Speed
		// is 16.
		Speed = weaponData.throwSpeed_max - weaponData.throwSpeed_min + weaponData.throwSpeed_min + 1;
		playerController.CurrentSaveProgress = 0;		
		attackMovement.CurrentAttack = 0;
		character.SwitchToAttackMovement(false, false, null);
		// Blocks further touch shots in Update until something sets AllowShoot back to true.
		AllowShoot = false;
		playerController.BowIsFull = false;
		playerController.WaitAttackOver();
		Singleton<XJEventManager>.Instance.PostNotification(XJEventType.ARCHERY_SHOOT_OUT, this, EventArgs.Empty);
		StartCoroutine(ReturnFollow());
	}

	IEnumerator Shoot()
	{
		yield return null;
		Degree = angle;
		// Interpolates between the weapon's speeds by the charge. A progress of 0.5 with a minimum
		// of 5 and a maximum of 15 gives 10. The charge must be read here, before the next line
		// resets it.
		Speed = playerController.CurrentSaveProgress * (weaponData.throwSpeed_max - weaponData.throwSpeed_min) + weaponData.throwSpeed_min;
		playerController.CurrentSaveProgress = 0;		
		attackMovement.CurrentAttack = 0;
		character.SwitchToAttackMovement(false, false, null);
		AllowShoot = false;
		playerController.BowIsFull = false;
		playerController.WaitAttackOver();
		Singleton<XJEventManager>.Instance.PostNotification(XJEventType.ARCHERY_SHOOT_OUT, this, EventArgs.Empty);
		StartCoroutine(ReturnFollow());
	}

	private IEnumerator ReturnFollow()
	{
		// Keeps the bones overridden for 0.1 s, so the shot pose is held before the animation
		// takes over again.
		yield return new WaitForSeconds(0.1f);
		for (int i = 0; i < armUnitList.Count; i++)
			armUnitList[i].arm.GetComponent<SkeletonUtilityBone>().mode = SkeletonUtilityBone.Mode.Follow;
	}
}
