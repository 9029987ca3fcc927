/*
 * Makes a character play a bow attack on a fixed cycle and fire projectiles from its hand. Init
 * stores the character and its bow and body skeletons and sets an arm bone's rotation. Update
 * counts time and, every 1.767 s when shooting is allowed, calls PrepareBow, which plays the
 * prepare animation once. WaitPrepareOver then waits that animation's length and switches both
 * skeletons to the looping attack. AllowShooting waits the bow animation's length and spawns one
 * projectile per segment of the attack belonging to the profile's weapon. Init must run before the
 * first cycle, because these steps use its fields.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ZendaRa;
using ZendaRa.StrategyGameKit;

public class PlayerShootHelper : MonoBehaviour
{
    private bool allowShoot;
    private Character character;
    private float timer;
    private Spine.Unity.SkeletonAnimation bowSkeletonAnimation;
    private Spine.Unity.SkeletonAnimation bodySkeletonAnimation;
    private Transform playerArmTran;
    private string weaponId;
    private string attackId;
    public void Init(Character character, bool allow)
    {
        this.allowShoot = allow;
        this.character = character;
        character.isLeaderPlayer = false;
        character.CurrentHorizontalDirection = Direction.Right;
        bowSkeletonAnimation = character.transform.Find("Leg/Body/Bow").GetComponent<Spine.Unity.SkeletonAnimation>();
        bodySkeletonAnimation = character.transform.Find("Leg/Body").GetComponent<Spine.Unity.SkeletonAnimation>();
        playerArmTran = character.transform.Find("Leg/Body/SkeletonUtility-Root/root/bone/shenti/shenti2/gebo0_1").transform;
        // Sets the arm bone to -90 degrees about z.
        playerArmTran.localRotation = Quaternion.Euler(new Vector3(0, 0, -90));
    }
    void Update()
    {
        // The timer resets on every cycle, whether or not shooting is allowed.
        if (timer >= 1.767f)
        {
            timer = 0;
            if (allowShoot)
            {
                PrepareBow();
            }
        }
        timer += Time.deltaTime;
    }

    IEnumerator AllowShooting()
    {
        yield return new WaitForSeconds(bowSkeletonAnimation.state.GetCurrent(0).animation.duration);
        weaponId = StrategyGameData.Instance.profile.WeaponId;
        attackId = StrategyGameData.Instance.weaponConfig.weaponDataDictionary[weaponId].attackId;
        // Segment ids are separated by '|', and each one names a projectile entry, so two ids
        // spawn two projectiles.
        string[] segs = StrategyGameData.Instance.attackDataConfig.attackDataDictionary[attackId].segments.Split('|');
        for (int i = 0; i < segs.Length; i++)
        {
            string segId = segs[i];
            ProjectileData projectileData = StrategyGameData.Instance.attackDataConfig.projectileDataDictionary[segId];
            // Degree 25 and speed 20 are written onto the looked-up projectile data before each
            // spawn at the hand bone position.
            projectileData.degree = 25;
            projectileData.speed = 20;
            Projectile.CreateProjectile(projectileData, character, GetBasePosition(character), Vector2.zero, null, Vector3.one);
        }
    }

    private Vector3 GetBasePosition(Character character)
    {
        // World position of the body skeleton's "shou" bone.
        return character.bodySkeleton.skeleton.FindBone("shou").GetWorldPosition(character.bodySkeleton.transform);
    }

    private void PrepareBow()
    {
        bodySkeletonAnimation.loop = false;
        bodySkeletonAnimation.AnimationName = "attack_prepare_bow";
        bowSkeletonAnimation.loop = false;
        bowSkeletonAnimation.AnimationName = "attack_prepare_bow";
        StartCoroutine(WaitPrepareOver());
    }

    IEnumerator WaitPrepareOver()
    {
        yield return new WaitForSeconds(bodySkeletonAnimation.state.GetCurrent(0).animation.duration);
        bodySkeletonAnimation.loop = true;
        bodySkeletonAnimation.AnimationName = "attack_bow";
        bowSkeletonAnimation.loop = true;
        bowSkeletonAnimation.AnimationName = "attack_bow";
        StartCoroutine(AllowShooting());
    }
}
