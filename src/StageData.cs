using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 关卡数据
/// </summary>
[System.Serializable]
public class OpponentUnit
{
    public string opponentId;  //敌人ID
    public float nextGap;  //生成下一个敌人的等待时间
}
/// <summary>
/// Stage settings; the init list spawns first, the loop list repeats after it.
/// </summary>
[System.Serializable]
public class StageData 
{
    public string id;//唯一ID,字符
    public int chapter;//章节
    public int stageNum;//关卡数
    public int goldAward;//金币奖励
    public List<OpponentUnit> opponentunitList_Init;//敌人初始生成表
    public List<OpponentUnit> opponentunitList_Loop;//敌人循环生成表
    public int statueHp;//关卡Boss的血量，现在和半身像挂钩
    public string spriteName;//半身像
    /// <summary>
    /// Links stages into a chain; each stage names the stage that follows it.
    /// </summary>
    public string nextStageId;//下一关卡
    public string stageDescribe;//关卡描述
    public List<string> stagePreviewList;//关卡预览图集
    public int initEnergy;//关卡初始的能量值
}
