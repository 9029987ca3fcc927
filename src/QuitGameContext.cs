/*
 * Context that opens the view registered as "QuitGameView".
 */
using UnityEngine;
using ZendaRa;

public class QuitGameContext : BaseContext
{
    public QuitGameContext() : base(Singleton<UIManager>.Instance.GetUIType("QuitGameView"))
    {
    }
}
