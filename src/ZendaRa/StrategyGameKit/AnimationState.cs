/*
 * Turns AnimationState values into their enum names through a lookup table built once from the
 * enum.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ZendaRa.StrategyGameKit {

    /// <summary>
    /// 动画状态的拓展
    /// </summary>
    public static class AnimationStateExtensions
    {
        /// <summary>
        /// Keyed by the enum's integer value and filled in the static constructor before first use.
        /// </summary>
        private static Dictionary<int, string> animationStatesAsStrings;

        static AnimationStateExtensions()
        {
            animationStatesAsStrings = new Dictionary<int, string>();

            foreach (AnimationState state in Enum.GetValues(typeof(AnimationState)))
            {
                // Two enum names sharing one value would make Add throw here, failing type
                // initialization.
                animationStatesAsStrings.Add((int)state, Enum.GetName(typeof(AnimationState), state));
            }
        }

        /// <summary>
        /// 动画状态转换成文本string
        /// </summary>
        public static string AsString(this AnimationState state)
        {
            // A cast value with no enum name throws KeyNotFoundException.
            return animationStatesAsStrings[(int)state];
        }

    }

}
