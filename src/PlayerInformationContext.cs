using ZendaRa;

/// <summary>
/// Opens the player information view.
/// </summary>
public class PlayerInformationContext : BaseContext
{
    public PlayerInformationContext() : base(Singleton<UIManager>.Instance.GetUIType("PlayerInformationView"))
    {
    }
}
