/*
 * Holds a sprite reference for display and publishes itself as the static Instance when Init runs.
 */
using UnityEngine;
using ZendaRa;


public class ArcheryGameData : XJScriptableObject {

    /// 单例
    public static ArcheryGameData Instance;

    public DisplayUISprite UISpriteArray;



    public override void Init()
    {
        Instance = this;
    }

}
