using System;

namespace ZendaRa.StrategyGameKit  {
    /// <summary>
    /// Buff配置脚本
    /// </summary>
    [Serializable]
    public class BuffData {
        /// <summary>
        /// Buffid
        /// </summary>
        public string id;
        /// <summary>
        /// Buff类型
        /// </summary>
        public BuffType buffType;
        /// <summary>
        /// Buff持续时间
        /// </summary>
        public float duration;
        /// <summary>
        /// 对应改变值
        /// </summary>
        public float value;
        /// <summary>
        /// 每次生成的间隔时间
        /// </summary>
        public float interval;
        /// <summary>
        /// 粒子效果Id
        /// </summary>
        public ParticleType effectId;
        /// <summary>
        /// 技能等级
        /// </summary>
        public int skillLevel;
    }
}
