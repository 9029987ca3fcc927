using ZendaRa;

/// <summary>
/// Opens the activity view.
/// </summary>
public class AcitivityContext : BaseContext
{
    public AcitivityContext() : base(Singleton<UIManager>.Instance.GetUIType("AcitivityView"))
    {
    }
}
