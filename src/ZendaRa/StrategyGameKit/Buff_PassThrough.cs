namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// Marks the sufferer as passing through for its duration; nothing reads it yet.
    /// </summary>
    public class Buff_PassThrough : Buff
    {
    }
}
