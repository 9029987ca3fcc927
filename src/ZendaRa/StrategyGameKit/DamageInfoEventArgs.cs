/*
 * Wraps a DamageInfo for event handlers. Outside code can only read it, and
 * UpdateDamageInfoEventArgs lets one instance be refilled with a new hit.
 */
using System;

namespace ZendaRa.StrategyGameKit
{
    public class DamageInfoEventArgs : EventArgs
    {
        public DamageInfo DamageInfo { get; protected set; }

        public DamageInfoEventArgs() { }

        public virtual void UpdateDamageInfoEventArgs(DamageInfo damageInfo)
        {
            this.DamageInfo = damageInfo;
        }

        public DamageInfoEventArgs(DamageInfo damageInfo)
        {
            this.DamageInfo = damageInfo;
        }
    }
}
