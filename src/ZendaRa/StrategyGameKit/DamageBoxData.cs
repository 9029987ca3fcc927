using System;
using UnityEngine;

namespace ZendaRa.StrategyGameKit  {
    /// <summary>
    /// 伤害盒子配置
    /// </summary>
    [Serializable]
    public class DamageBoxData {
        /// <summary>
        /// 伤害盒子ID
        /// </summary>
        public string id;
        /// <summary>
        /// 伤害比率 乘以原伤害值
        /// </summary>
        public float damageRate;
        /// <summary>
        /// 伤害对象类型
        /// </summary>
        public AttackTargetType attackTargetType;
        /// <summary>
        /// 伤害阵容类型
        /// </summary>
        public AttackTeamType attackTeamType;
        /// <summary>
        /// 伤害受击类型
        /// </summary>
        public AttackCountType attackCountType;
        /// <summary>
        /// 伤害盒子类型
        /// </summary>
        public BoxType boxType;
        /// <summary>
        /// 伤害盒子偏移
        /// </summary>
        public Vector3 offset;
        /// <summary>
        /// 伤害盒子尺寸 攻击范围
        /// </summary>
        public Vector2 boxSize;
        /// <summary>
        /// 粒子效果Id 击打目标产生粒子效果
        /// </summary>
        public ParticleType effectId;
        /// <summary>
        /// 偏移类型
        /// </summary>
        public OffsetType particleOffsetType;
        /// <summary>
        /// 粒子相对偏移
        /// </summary>
        public Vector2 particleOffset;
        /// <summary>
        /// 粒子效果延迟时间
        /// </summary>
        public float effectDelayTime;
        /// <summary>
        /// 攻击盒子延迟
        /// </summary>
        public float delayTime;
        /// <summary>
        /// 伤害盒子最大持续时间
        /// </summary>
        public float duration;
        /// <summary>
        /// 跟随若时间大于0 即跟随父对象到时间后开始单独飞行
        /// </summary>
        public float parentShiftTime;
        /// <summary>
        /// 距离父类创建坐标的偏移
        /// </summary>
        public float parentShift;
        /// <summary>
        /// 是否能击飞
        /// </summary>
        public bool canBlastUp;
        /// <summary>
        /// 击飞高度
        /// </summary>
        public float blastUpHeigh;
        /// <summary>
        /// 命中后跟随目标最大时间
        /// </summary>
        public float targetShiftTime;
        /// <summary>
        /// 命中后距离目标的距离
        /// </summary>
        public float targetShift;
        /// <summary>
        /// 命中后停留时间
        /// </summary>
        public float targetHoldDuration;
        /// <summary>
        /// 击打目标产生后续的粒子效果Id
        /// </summary>
        public ParticleType targetEffectId;
        /// <summary>
        /// BUFF的ID
        /// </summary>
        public string buffId;
        /// <summary>
        /// 音效索引号
        /// </summary>
        public ToneType toneId;
    }
}
