using System;
using UnityEngine;
using ZendaRa;
/// <summary>
/// 武器类
/// </summary>
[System.Serializable]
public class WeaponData : ZendaRaObject
{
    /// <summary>
    /// Throw speed ranges from throwSpeed_min to throwSpeed_max as the weapon is charged.
    /// </summary>
    public string id;     //武器ID
    public float throwSpeed_min;      //投掷速度最小值
    public float throwSpeed_max;      //投掷速度最大值
    public float storeUpTime;       //蓄力时间
    public string attackId;   //武器攻击力ID
    public float attack;   //武器攻击力
    public string animationName;
    public string weaponSpriteName;//武器贴图名字
    /// <summary>
    /// Next weapon level, so upgrades follow a chain of ids.
    /// </summary>
    public string nextLevelId;//下一等级的武器id
}
