using ZendaRa;

/// <summary>
/// Opens the squad view.
/// </summary>
public class FightCharacterSelectContext : BaseContext
{
    /// <summary>
    /// 1 opens the squad view once without its mask; the view resets it to 0.
    /// </summary>
    public static int withoutMaskOnce;

    public FightCharacterSelectContext() : base(Singleton<UIManager>.Instance.GetUIType("FightCharacterSelectView"))
    {
    }
}
