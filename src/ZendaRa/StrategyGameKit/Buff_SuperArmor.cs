namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// The sufferer is not pushed by hits and not slowed.
    /// </summary>
    public class Buff_SuperArmor : Buff
    {
    }
}
