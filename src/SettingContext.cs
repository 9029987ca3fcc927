using ZendaRa;

/// <summary>
/// Opens the settings view.
/// </summary>
public class SettingContext : BaseContext
{
    public SettingContext() : base(Singleton<UIManager>.Instance.GetUIType("SettingView"))
    {
    }
}
