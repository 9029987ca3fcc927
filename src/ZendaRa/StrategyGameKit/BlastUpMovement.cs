namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// Being blasted up; the Character keeps it but never switches to it.
    /// </summary>
    public class BlastUpMovement : Movement
    {
    }
}
