/*
 * Drives a character's Spine skeleton animation from its gameplay animation state and reports back
 * to the character when timed clips end. In Start it finds the Character on this object or a
 * parent and subscribes to its ChangeAnimationState event. It also subscribes to the skeleton's
 * Spine event stream and registers itself as the character's AnimationBridge. Each state change
 * picks a clip name and a loop flag. Attack clips start a coroutine that ends the attack judgement
 * once the clip's length has passed, and a "dead" Spine event schedules the character for
 * recycling.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Spine.Unity;
using Spine;
using DG.Tweening;
using LitJson;

namespace ZendaRa.StrategyGameKit
{
    
    #region AnimationBridge

    /// <summary>
    /// Spine 动画的循环播放和动画之间的连接
    /// </summary>
    public class AnimationBridge : MonoBehaviour
    {
        #region Members

        protected SkeletonAnimation skeletonAnimation;

        protected Character character;
        private CharacterHurtBox hurtBox;
        #endregion
        #region Properties
        public SkeletonAnimation SkeletonAnimation {
            get {
                return skeletonAnimation;
            }
        }
        #endregion


        #region Relative Methods
        private void OnEnable()
        {
            // Removal in OnDisable works with a fresh EventHandler because delegates compare equal
            // by target and method.
            Singleton<XJEventManager>.Instance.AddListener(XJEventType.CHARACTER_DEAD, new EventHandler(OnCharacterDead));
        }

        private void OnDisable()
        {
            Singleton<XJEventManager>.Instance.RemoveListener(XJEventType.CHARACTER_DEAD, new EventHandler(OnCharacterDead));
        }

        /// <summary>
        /// 监听角色死亡事件
        /// </summary>
        private void OnCharacterDead(object sender, EventArgs e)
        {
        }

        private void ReturnIdle()
        {
        }

        #endregion

        #region MonoBehaviour CallBacks

        void Start()
        {
            character = GetComponent<Character>();

            hurtBox = GetComponent<CharacterHurtBox>();

            // A Character is required on this object or a parent; if neither has one, the
            // subscription below fails in Start.
            if (character == null)
            {
                character = GetComponentInParent<Character>();
            }

            character.ChangeAnimationState += AnimationStateChanged;
            // A SkeletonAnimation already assigned by a subclass is kept; otherwise it must be on
            // this same GameObject.
            if (skeletonAnimation == null)
            {
                skeletonAnimation = GetComponent<SkeletonAnimation>();
            }

            // 添加动作相关的事件监听
            character.AnimationBridge = this;
            skeletonAnimation.AnimationState.Event += ActionListener;
        }

        void OnDestroy()
        {
            // Both checks matter because OnDestroy can run for an object whose Start never ran,
            // leaving these fields null.
            if (character != null)
            {
                character.ChangeAnimationState -= AnimationStateChanged;
            }

            if (skeletonAnimation != null)
            {
                skeletonAnimation.AnimationState.Event -= ActionListener;
            }
        }
        #endregion

        #region ActionListener

        /// <summary>
        /// Handles events keyed in the Spine animation data, matched by event name; names not
        /// listed here are ignored.
        /// </summary>
        void ActionListener(TrackEntry trackEntry, Spine.Event e)
        {
            switch (e.Data.name)
            {

                case "dead":
                    // 死亡动画播放2S后，角色从上级列表里删除
                    Invoke("Recycle", 2f);
                    break;
            }
        }

        /// <summary>
        /// Marks the character for recycling, 2 seconds after the "dead" Spine event fires.
        /// </summary>
        void Recycle()
        {
            character.State = CharacterState.Recycle;
        } 
        #endregion

        #region Animation State changing
        protected void AnimationStateChanged(object sender, AnimationEventArgs args)
        {
            // A dead character always plays the non-looping DIE clip, whatever state was
            // requested, and skips the death coroutine below.
            if (character.IsDead)
            {
                skeletonAnimation.loop = false;
                skeletonAnimation.AnimationName = "DIE";
                return;
            }
            switch (args.State)
            {
                case AnimationState.ATTACK0:
                    // The leader player has its own clip set, so most states map to different
                    // names for it, such as attack_bow, IDLE and MOBILE.
                    if (!character.isLeaderPlayer)
                    {
                        skeletonAnimation.loop = false;
                        skeletonAnimation.AnimationName = "ATTACK0";
                        // 防止动画被打断
                        StartCoroutine(WaitAttackOver(skeletonAnimation.state.GetCurrent(0).animation.duration));
                    }
                    else
                    {
                        skeletonAnimation.loop = false;
                        skeletonAnimation.AnimationName = "attack_bow";
                        // 防止动画被打断
                        StartCoroutine(WaitAttackOver(skeletonAnimation.state.GetCurrent(0).animation.duration));
                    }
                    break;
                case AnimationState.ATTACK1:
                    if (!character.isLeaderPlayer)
                    {
                        skeletonAnimation.loop = false;
                        skeletonAnimation.AnimationName = "ATTACK1";
                        // 防止动画被打断
                        StartCoroutine(WaitAttackOver(skeletonAnimation.state.GetCurrent(0).animation.duration));
                    }
                    else
                    {
                        skeletonAnimation.loop = false;
                        skeletonAnimation.AnimationName = "attack_bow";
                        // 防止动画被打断
                        StartCoroutine(WaitAttackOver(skeletonAnimation.state.GetCurrent(0).animation.duration));
                    }
                    break;
                case AnimationState.IDLE0:
                    if (!character.isLeaderPlayer)
                    {
                        skeletonAnimation.loop = true;
                        skeletonAnimation.AnimationName = "IDLE0";
                    }
                    else
                    {
                        skeletonAnimation.loop = true;
                        skeletonAnimation.AnimationName = "IDLE";
                    }
                    break;
                case AnimationState.IDLE1:
                    skeletonAnimation.loop = true;
                    skeletonAnimation.AnimationName = "IDLE1";
                    break;
                case AnimationState.HIT:
                    skeletonAnimation.loop = false;
                    skeletonAnimation.AnimationName = "HIT";
                    break;
                case AnimationState.DEATH:
                    skeletonAnimation.loop = false;
                    skeletonAnimation.AnimationName = "DIE";
                    // Once the DIE clip's length has passed, the skeleton returns to a looping
                    // idle clip.
                    StartCoroutine(WaitDeadAnimationOver(skeletonAnimation.state.GetCurrent(0).animation.duration));
                    break;
                case AnimationState.MOBILE0:
                    if (!character.isLeaderPlayer)
                    {
                        skeletonAnimation.loop = true;
                        skeletonAnimation.AnimationName = "MOBILE0";
                    }
                    else
                    {
                        skeletonAnimation.loop = true;
                        skeletonAnimation.AnimationName = "MOBILE";
                    }
                    break;
                case AnimationState.MOBILE1:
                    skeletonAnimation.loop = true;
                    skeletonAnimation.AnimationName = "MOBILE1";
                    break;
                case AnimationState.BACK:
                    skeletonAnimation.loop = true;
                    skeletonAnimation.AnimationName = "BACK";
                    break;
                case AnimationState.PREPARE:
                    skeletonAnimation.loop = false;
                    skeletonAnimation.AnimationName = "attack_prepare_bow";
                    break;
                default:
                    // This is the only branch that checks skeletonAnimation for null; the others
                    // assume Start has assigned it.
                    if (skeletonAnimation != null)
                    {
                        skeletonAnimation.loop = true;
                        skeletonAnimation.AnimationName = "IDLE0";
                    }
                    break;
            }
        }

        System.Collections.IEnumerator WaitDeadAnimationOver(float time)
        {
            yield return new WaitForSeconds(time);
            // Picks the idle clip for the character type; there is no dead check here, unlike
            // WaitAttackOver.
            if (!character.isLeaderPlayer)
            {
                skeletonAnimation.loop = true;
                skeletonAnimation.AnimationName = "IDLE0";
            }
            else
            {
                skeletonAnimation.loop = true;
                skeletonAnimation.AnimationName = "IDLE";
            }
        }

        System.Collections.IEnumerator WaitAttackOver(float time)
        {
            yield return new WaitForSeconds(time);
            // A character that died during the clip never gets FinishAttackJudge called.
            if (!character.IsDead)
            {
                character.Attacks.FinishAttackJudge();
            }
        } 
        #endregion
    } 
    #endregion
}
