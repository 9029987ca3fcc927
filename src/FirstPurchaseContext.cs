using ZendaRa;

/// <summary>
/// Opens the first purchase view.
/// </summary>
public class FirstPurchaseContext : BaseContext
{
    public FirstPurchaseContext() : base(Singleton<UIManager>.Instance.GetUIType("FirstPurchaseView"))
    {
    }
}
