namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// Being in the air; the Character keeps it but never switches to it.
    /// </summary>
    public class AirMovement : Movement
    {
    }
}
