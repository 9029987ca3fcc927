namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// Slows the sufferer's steps by the rate of buff 116111 (Character.Translate), unless it has super armour.
    /// </summary>
    public class Buff_SlowDown : Buff
    {
    }
}
