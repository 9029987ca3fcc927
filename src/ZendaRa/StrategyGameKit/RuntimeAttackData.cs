/*
 * Pairs shared AttackData with its own currentCD countdown, so each runtime attack tracks its
 * cooldown separately; marked serializable for Unity.
 */
using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// 运行时的攻击数据：本身会拥有冷却时间
    /// </summary>
    [System.Serializable]
    public class RuntimeAttackData
    {
        //攻击数据
        public AttackData attackData;
        //计时器：距离冷却时间为0的秒数
        public float currentCD;
        public RuntimeAttackData(AttackData attackData,float currentCD)
        {
            this.attackData = attackData;
            this.currentCD = currentCD;
        }
    }
}
