/*
 * Context that opens the view registered as "RateUsView".
 */
using UnityEngine;
using ZendaRa;
public class RateUsContext : BaseContext
{
    public RateUsContext() : base(Singleton<UIManager>.Instance.GetUIType("RateUsView"))
    {
    }
}
