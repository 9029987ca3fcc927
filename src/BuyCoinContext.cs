using ZendaRa;

/// <summary>
/// Opens the shop view.
/// </summary>
public class BuyCoinContext : BaseContext
{
    public BuyCoinContext() : base(Singleton<UIManager>.Instance.GetUIType("BuyCoinView"))
    {
    }
}
