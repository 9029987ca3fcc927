namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// Getting up after a fall; the Character keeps it but never switches to it.
    /// </summary>
    public class StandUpMovement : Movement
    {
    }
}
