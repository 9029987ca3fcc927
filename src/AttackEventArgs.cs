/*
 * Event arguments that carry a hit count for attack events.
 */
using System;

public class AttackEventArgs : EventArgs
{
    public AttackEventArgs() { }
    public AttackEventArgs(int HitCount)
    {
        this.HitCount = HitCount;
    }
    public int HitCount { get; set; }
}
