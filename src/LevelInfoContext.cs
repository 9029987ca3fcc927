/*
 * Opens the LevelInfo UI. The id overload stores its argument in the static ID, and the
 * parameterless overload leaves ID as it was.
 */
using UnityEngine;

public class LevelInfoContext : ZendaRa.BaseContext
{
    public static string ID;
    
    public LevelInfoContext():base(ZendaRa.Singleton<ZendaRa.UIManager>.Instance.GetUIType("LevelInfo"))
    {
    
    }

    public LevelInfoContext(string id) : base(ZendaRa.Singleton<ZendaRa.UIManager>.Instance.GetUIType("LevelInfo"))
    {
        ID = id;
    }
}
