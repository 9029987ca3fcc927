using System;
using ZendaRa;

/// <summary>
/// Opens the upgrade view for an unlocked hero of the carousel; callback rebuilds the hero after
/// an upgrade.
/// </summary>
public class UpgradePlayerContext : BaseContext
{
    public CharacterSelectItem item;
    public Action<CharacterSelectItem> callback;

    public UpgradePlayerContext(CharacterSelectItem item, Action<CharacterSelectItem> callback) : base(Singleton<UIManager>.Instance.GetUIType("UpgradePlayerView"))
    {
        this.item = item;
        this.callback = callback;
    }
}
