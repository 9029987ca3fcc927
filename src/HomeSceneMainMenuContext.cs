/*
 * Context that opens the UI type registered as HomeSceneMainMenuView with UIManager.
 */
using UnityEngine;

public class HomeSceneMainMenuContext : ZendaRa.BaseContext {
	
	public HomeSceneMainMenuContext() : base (ZendaRa.Singleton<ZendaRa.UIManager>.Instance.GetUIType("HomeSceneMainMenuView"))
	{
        
	}
    
}
