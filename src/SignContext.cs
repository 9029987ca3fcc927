using ZendaRa;

/// <summary>
/// Opens the sign-in view.
/// </summary>
public class SignContext : BaseContext
{
    public SignContext() : base(Singleton<UIManager>.Instance.GetUIType("SignView"))
    {
    }
}
