/*
 * Stores one character's configured stats, attacks, animations and death effects, plus a saved
 * level and unlock flag. Only Id, level and unlock go to the protobuf file. Assigning Level or
 * Unlock rewrites that file at once, while SetUnlock and ReadFromProtobuf change the fields
 * without writing. Clone builds a new instance field by field. The reflection holder at the end
 * builds the descriptor for the three-field CharacterDataProtobuf message that the read and write
 * methods use.
 */
using ZendaRa;
using System.Collections.Generic;
using System.IO;
using Google.Protobuf;
using Google.Protobuf.Reflection;
using UnityEngine;

[System.Serializable]
public class CharacterData : ZendaRaObject {

	public string Id;                        // 角色Id
	public string name;                      // 角色名
	public string describe;                  // 角色描述
    public int count;                        // 生成数量
	public float bornGap;                    // 每个敌人之间的出生间隔时间

    /// 自身类型
    public CharacterType selfType;

	/// 攻击目标类型
	public AttackTargetType targetType;

    [Header("攻击目标类型(显示用): ")]
    public string attackTargetType;

    /// 攻击力
    public float attack;

    /// 防御力
    public float defence;

    /// 生命值
    public float hp;

    /// 前向移动速度   --   向着敌人移动
    public float speed_forward;

    /// 后向移动速度 --  远离敌人
    public float speed_back;

    /// 警戒距离 --  进入该距离, 会开启警戒模式
    public float warningDistance;

    /// 警戒模式移动速度  -- 应该大于后向速度  保证人物可逃开
    public float speed_warning;

    /// 警戒模式动画
    public string warningAnim;
    
    /// 攻击距离1 --  进入该距离, 会开启攻击模式  -- 近距离攻击
    public float attackDistance_1;

    /// 攻击距离2 --  进入该距离, 会开启攻击模式  -- 远距离攻击
    public float attackDistance_2;

    /// 资源名
    public string resourceFileName;

    /// 成长ID
    public string growUpId;

    /// 普通攻击ID
    public string attackId_1;

    /// 普通攻击动画
    public string attackAnim_1;

    /////// 魔法攻击ID
    public string attackId_2;

    /// 魔法攻击动画
    public string attackAnim_2;

    /// 魔法攻击消耗蓝量
    public float mpConsume;

    /// AIBehaviorId
    public string AIBehaviorId;

    /// 死亡类型
    public DeathType deathType;

    public int Mass;

    /// 消失特效动画类型
    public ParticleType DeathAction;

    /// 消失音效类型
    public ToneType deathTone;

    /// <summary>
    /// Clone assigns this list by reference, so a clone and its source share one list object.
    /// </summary>
    public List<CharacterGrowData> growList;
    
    /// 等级
    [SerializeField]
    private int level;
    /// 等级
    public int Level
    {
        get { return level; }
        // Every assignment, even of an unchanged value, writes the whole saved record to disk.
        set
        {
            level = value;
            // Runs after the field update, so the file holds the new level.
            this.WriteToProtobuf();
        }
    }

    [SerializeField]
    /// 是否解锁
    private bool unlock;

    public bool Unlock
    {
        get { return unlock; }
        set
        {
            unlock = value;
            // Like Level, this persists Id, level and unlock together, so the file always mirrors
            // all three current fields.
            this.WriteToProtobuf();
        }
    }

    public override void Init()
    {
        // The key joins the type name and Id, e.g. type CharacterData with Id "1001" gives
        // "CharacterData1001", so Id must be set before Init.
        this.Initialize(this.GetType().Name + this.Id);
    }

    /// <summary>
    /// Sets the backing field only, so nothing is written to disk, unlike the Unlock setter.
    /// </summary>
    public void SetUnlock(bool unlock)
    {
        this.unlock = unlock;
    }

    public bool isMianViewDisplay;   // 是否在俱乐部主界面显示                 显示的优先度, 大于解锁标记
    public int MainViewSortId;       // 俱乐部主界面显示 图标横向排序，值越小越靠左, 且前排列

    /// <summary>
    /// Copies every listed field into a new object and appends "(Clone)" to Id and name, so a clone
    /// never shares its source's Id. Reference-typed fields such as growList are shared, not
    /// duplicated.
    /// </summary>
    public CharacterData Clone()
    {
        CharacterData c = new CharacterData();
        c.Id = this.Id + "(Clone)";
        c.AIBehaviorId = this.AIBehaviorId;
        c.attack = this.attack;
        c.attackAnim_1 = this.attackAnim_1;
        c.attackAnim_2 = this.attackAnim_2;
        c.attackDistance_1 = this.attackDistance_1;
        c.attackDistance_2 = this.attackDistance_2;
        c.attackId_1 = this.attackId_1;
        c.attackId_2 = this.attackId_2;
        c.attackTargetType = this.attackTargetType;
        c.bornGap = this.bornGap;
        c.count = this.count;
        c.deathType = this.deathType;
        c.DeathAction = this.DeathAction;
        c.deathTone = this.deathTone;
        c.defence = this.defence;
        c.describe = this.describe;
        c.diamondNeed = this.diamondNeed;
        c.goldNeed = this.goldNeed;
        c.growList = this.growList;
        c.growUpId = this.growUpId;
        c.hp = this.hp;
        c.isMianViewDisplay = this.isMianViewDisplay;
        // Writes the backing field directly, so cloning never triggers a protobuf file write.
        c.level = this.level;
        c.MainViewSortId = this.MainViewSortId;
        c.Mass = this.Mass;
        c.mpConsume = this.mpConsume;
        c.name = this.name + "(Clone)";
        c.objectType = this.objectType;
        c.privateAds = this.privateAds;
        c.resourceFileName = this.resourceFileName;
        c.selfType = this.selfType;
        c.speed_back = this.speed_back;
        c.speed_forward = this.speed_forward;
        c.speed_warning = this.speed_warning;
        c.targetType = this.targetType;
        c.unlock = this.unlock;
        c.warningAnim = this.warningAnim;
        c.warningDistance = this.warningDistance;
        return c;
    }

    #region Protocol Buffer

    /// <summary>
    /// Restores only Id, level and unlock from the file, leaving all configured stats untouched.
    /// File.ReadAllBytes throws if the file does not exist.
    /// </summary>
    public override void ReadFromProtobuf()
    {
        byte[] protobufBytes = File.ReadAllBytes(this.protobufFilePath);
        CharacterDataProtobuf protobuf = CharacterDataProtobuf.Parser.ParseFrom(protobufBytes);
        // Id is overwritten with the stored value, so a file saved under another Id changes this
        // object's Id.
        this.Id = protobuf.Id;
        this.level = protobuf.Level;
        this.unlock = protobuf.Unlock;
    }

    /// <summary>
    /// Serialises the three saved fields into memory first, then replaces the whole file in one
    /// File.WriteAllBytes call.
    /// </summary>
    public override void WriteToProtobuf()
    {
        CharacterDataProtobuf protobuf = new CharacterDataProtobuf();
        protobuf.Id = this.Id;
        protobuf.Level = this.level;
        protobuf.Unlock = this.unlock;
        // Write to protobuf
        byte[] protobufBytes;
        using (MemoryStream ms = new MemoryStream())
        {
            protobuf.WriteTo(ms);
            protobufBytes = ms.ToArray();
        }
        File.WriteAllBytes(this.protobufFilePath, protobufBytes);
    }

    #endregion

}

#region Protocol Buffer Byte Code

#pragma warning disable 1591, 0612, 3021
#region Messages

/// <summary>
/// Holder for reflection information generated from CharacterDataProtobuf.proto
/// </summary>
public static partial class CharacterDataProtobufReflection {

  #region Descriptor
  /// <summary>File descriptor for CharacterDataProtobuf.proto</summary>
  public static Google.Protobuf.Reflection.FileDescriptor Descriptor {
    get { return descriptor; }
  }
  private static Google.Protobuf.Reflection.FileDescriptor descriptor;

  /// <summary>
  /// Runs once, before the first use of the class, building the file descriptor from the embedded
  /// encoded bytes.
  /// </summary>
  static CharacterDataProtobufReflection() {
    byte[] descriptorData = global::System.Convert.FromBase64String(
        string.Concat(
          "ChtDaGFyYWN0ZXJEYXRhUHJvdG9idWYucHJvdG8iQgoVQ2hhcmFjdGVyRGF0",
          "YVByb3RvYnVmEgoKAmlkGAEgASgJEg0KBWxldmVsGAIgASgFEg4KBnVubG9j",
          "axgDIAEoCGIGcHJvdG8z"));
    descriptor = Google.Protobuf.Reflection.FileDescriptor.FromGeneratedCode(descriptorData,
        new Google.Protobuf.Reflection.FileDescriptor[] { },
        new Google.Protobuf.Reflection.GeneratedClrTypeInfo(null, new Google.Protobuf.Reflection.GeneratedClrTypeInfo[] {
          new Google.Protobuf.Reflection.GeneratedClrTypeInfo(typeof(CharacterDataProtobuf), global::CharacterDataProtobuf.Parser, new[]{ "Id", "Level", "Unlock" }, null, null, null)
        }));
  }
  #endregion
}
#endregion

#pragma warning restore 1591, 0612, 3021

#endregion
