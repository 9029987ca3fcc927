using UnityEngine;
/// <summary>
/// RechargeData
/// </summary>
//充值类型和金币/钻石数量的类
[System.Serializable]
public class RechargeData
{
    /// <summary>
    /// Serializable record read from config; each entry pairs a top-up id with the diamonds it
    /// grants.
    /// </summary>
    public string id;  //唯一ID  例如：RC01    
    public int diamondCount;  //钻石数量
    public string rechargeId;   //充值唯一ID
}
