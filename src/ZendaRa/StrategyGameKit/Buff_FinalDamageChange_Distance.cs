namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// Marks the sufferer's final damage as changed by distance for its duration; nothing reads it yet.
    /// </summary>
    public class Buff_FinalDamageChange_Distance : Buff
    {
    }
}
