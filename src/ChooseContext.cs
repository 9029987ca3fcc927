using ZendaRa;

/// <summary>
/// Opens the stage choice view.
/// </summary>
public class ChooseContext : BaseContext
{
    public ChooseContext() : base(Singleton<UIManager>.Instance.GetUIType("ChooseView"))
    {
    }
}
