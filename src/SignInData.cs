using UnityEngine;
/// <summary>
/// signInData
/// </summary>
[System.Serializable]
public class SignInData 
{
    /// <summary>
    /// Serializable record for one daily sign-in reward.
    /// </summary>
    public string icon;    //图标
    public int goldCount;    //金币数量
}
