using ZendaRa;

/// <summary>
/// Opens the unlock view for a locked hero of the carousel.
/// </summary>
public class UnlockPlayerContext : BaseContext
{
    public CharacterSelectItem item;

    public UnlockPlayerContext(CharacterSelectItem item) : base(Singleton<UIManager>.Instance.GetUIType("UnlockPlayerView"))
    {
        this.item = item;
    }
}
