/*
 * Holds the details of one hit: the DamageBox that caused it, fixed at construction, and a
 * HurtPosition that can be set.
 */
using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
    public class DamageInfo
    {
        public DamageInfo(DamageBox damageBox)
        {
            this.damageBox = damageBox;
        }

        private DamageBox damageBox;

        public HurtPosition HurtPosition;

        public DamageBox DamageBox
        {
            get
            {
                return damageBox;
            }
        }
    }
}
