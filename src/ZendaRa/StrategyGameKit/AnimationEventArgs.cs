/*
 * Carries a requested animation state and the one before it, for listeners of animation changes.
 * UpdateAnimationEventArgs lets one instance be reused and also sets Loop.
 */
using System;
using UnityEngine;

namespace ZendaRa.StrategyGameKit {
    /// <summary>
    /// 动画状态事件监听参数
    /// </summary>
    public class AnimationEventArgs : EventArgs
    {
        public AnimationEventArgs(AnimationState state, AnimationState previousState)
        {
            State = state;
            PreviousState = previousState;
        }

        #region properties
        /// <summary>
        /// 播放的动画状态
        /// </summary>
        public AnimationState State { get; protected set; }

        /// <summary>
        /// 上一个动画状态
        /// </summary>
        public AnimationState PreviousState { get; protected set; }

        /// <summary>
        /// Only UpdateAnimationEventArgs sets this, so an instance built by the constructor alone
        /// reports false.
        /// </summary>
        public bool Loop { get; protected set; }
        #endregion
        /// <summary>
        /// 参数更新
        /// </summary>
        public virtual void UpdateAnimationEventArgs(AnimationState state, AnimationState previousState)
        {
            State = state;
            PreviousState = previousState;
            // Only idle and mobile states loop; BACK, for example, gives false here, although
            // AnimationBridge loops it by its own rule.
            if (state == AnimationState.IDLE0 || state == AnimationState.IDLE1 || state == AnimationState.MOBILE0 || state == AnimationState.MOBILE1)
            {
                Loop = true;
            }
            else
            {
                Loop = false;
            }
        }

    }
}
