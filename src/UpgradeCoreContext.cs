using ZendaRa;

/// <summary>
/// Opens the core upgrade view.
/// </summary>
public class UpgradeCoreContext : BaseContext
{
    public UpgradeCoreContext() : base(Singleton<UIManager>.Instance.GetUIType("UpgradeCoreView"))
    {
    }
}
