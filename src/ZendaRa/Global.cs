using UnityEngine;
using DG.Tweening;
using LitJson;



namespace ZendaRa
{
    /// <summary>
    /// SUCCESS is 0, so a field of this type that was never assigned reads as success.
    /// </summary>
    public enum LoadEvenetType
    {
        SUCCESS,
        NETWORK_TIMEOUT,
        SERVER_ERROR
    }

    public enum Direction
    {
        /// <summary>
        /// None is 0, the value of an unset Direction.
        /// </summary>
        None,
        Up,
        Down,
        Left,
        Right,
        FaceOpponentBase,
    }

    //游戏事件
    public enum XJEventType
    {
        /*系统*/
        GAME_PAUSE=1002,
        /// <summary>
        /// Codes are grouped by thousands: 1xxx system, 2xxx character, 3xxx skill, then one block
        /// per feature. 1004, 2006 and 2007 are free. A new event needs an unused code, as two
        /// names with one value compare equal.
        /// </summary>
        GAME_DATA_NEED_UPDATE=1003,
        GAME_CLEAR=1005,
        GAME_WIN=1006,
        GAME_FAIL=1007,
        GAME_FIGHT_START=1008,

        /*角色*/
        CHARACTER_DEAD = 2001,
        BASE_IS_BEING_ATTACK = 2002,
        CHANGE_DIAMOND=2003,
        CHANGE_GOLD=2004,
        CHANGE_ENERGY = 2005,
        CHANGE_BLOOD = 2008,
        CHARACTER_BORN=2009,
        /*技能*/
        START_LA_GONG=3000,
        ARCHERY_SHOOT_OUT=3001,//射箭放箭

        IAP_EVENT=4000,

        //广告视频
        WATCHADS_END = 5000,//播放广告结束
        //今日礼包
        DAILYGIFT_END = 6000,//广告播放结束
        ATTACK_HIT = 7000,//攻击击中
        //其他
        UNLOCK_REDPOINT=8000,//解锁红点
    }

    public enum ParticleType
    {
        base_explode,
        Physical_feedback_black_blood_1,  //物理反馈  (Physical feedback)
        Broken_heart_1,  //断魂（王之怒）
        Flame_blasting,  //  火焰爆破[BOSS武器]（flame erupts）
        Shell_feedback,  //炮弹反馈（torpedo passes）
        Fire_dragon_flame_explosion,  //火龙炎爆（Fire Dragon's torch)
        Bomb_man_s_feedback,  //炸弹反馈（Btu Zhi）
        Broken_ice,  //碎冰（T-10000 Doccan）
        Fire_explosion,  //炸膛（Decker）
        Fire_explosion_1,  //火爆（T-5000 cannon）
        Fire_explosion_3,  //火花（Con  Octavio）
        bomber_blew_up,  //炸弹手爆破（bomber）
        Mars_feedback_1,  //火星反馈（Mars）
        Ice_explosion,  //冰爆（甜心攻击）（Heartthrob）
        Flame_blasting_l,  //火焰爆破_小（Ash）
        Flame_blasting_2,//火焰爆破_大（Greatfire）
        HomeSceneUnlockCharacter,
        /// <summary>
        /// Max is pinned to 999, so it is not the member count and stays put when types are added
        /// above it.
        /// </summary>
        Max = 999,
    }
    public enum CameraMode
    {
        None,
        FollowTarget_Point,
        FollowTarget_Area,
        Shake,
        Zoom,
        ZoomScene
    }
    public enum SceneType
    {
        HOMESCENE,
        FIGHTSCENE,
        STARTSCENE,
    }

    /// <summary>
    /// none is 0, so an unset mode is none.
    /// </summary>
    public enum EnterHomeSceneMode
    {
        none,
        HomeView,
        ChooseModeView,
        HomeView_Character,//进入界面点击领取按钮去购买时，打开主界面
        HomeView_Map,//进入界面点击领取按钮去购买时，打开主界面
    }


    public enum ZendaRaObjectType
    {
        CHARACTER,
        CHARACTERGROW,
        GUN,
        EQUIPMENT,
    }


    /// <summary>
    /// 背包所有物品状态
    /// </summary>
    public enum InventoryItemStatus
    {
        /// <summary>
        /// 在背包
        /// </summary>
        IN_INVENTORY,
        /// <summary>
        /// 不在背包
        /// </summary>
        OUT_INVENTORY,
        /// <summary>
        /// 在team
        /// </summary>
        IN_TARGET_GROUP,
        /// <summary>
        /// 不在team
        /// </summary>
        OUT_TARGET_GROUP,
        /// <summary>
        /// 不可用
        /// </summary>
        DISABLE,
    }

    public enum Side             //这是枚举类型
    {
        /// <summary>
        /// Null is 0, so an unset Side means no side rather than Top.
        /// </summary>
        Null,
        Top,
        Bottom,
        Right,
        Left,
        TopRight,
        TopLeft,
        BottomRight,
        BottomLeft,
    }

    public enum CutPageType             //这是枚举类型
    {
        Weapon,
        Equip,
    }

    public enum FontType             //这是枚举类型
    {
        ARIAL,
        ENGLISH0,
        ENGLISH1,
        ENGLISH2,
        ENGLISH3,
        ENGLISH4,
        ENGLISH5,
        ENGLISH6,
        CHINESE,
        CHINESE1,
    }
    public enum ClaimTimerType
    {
        DailyGift,
        RecruitingRefresh,
        SpecialReward,
        SpecialRewardPeriod,
    }


    //音乐
    public enum MusicType
    {
        homebg,
        fightbg,
        /// <summary>
        /// Max takes the next implicit value, 2, which is the number of kinds above it. Add new
        /// kinds before it.
        /// </summary>
        Max
    }
    /// <summary>
    /// Tone是基础资源名字，如101_1_4，就是指：跳--短-4,  
    /// 1:第1个跳
    /// 1：跳的种类，jump_01,是弓兵 jump_02是小恶魔 第1种---短
    /// 4: 方向，（这个针对新娘）
    /// </summary>
    public enum ToneType
    {

        YX100_2,   //点石成金（彩钻）
        YX101_1,   //点石成金（黄金大礼）
        YX101_2,   //跳--短
        YX102_2,   //成功-失败
        YX104_1,   //  主动
        YX106_1,   //攻击快到极限sound_boom
        YX106_2,   //爆炸音效
        YX107_1,   //箭射出音效
        YX107_3,   //单次拉弓sound_eff13
        YX108_1,   //刀击打音效
        YX109_1,   //箭中音效
        YX109_2,   //盾击击中音效
        YX110_2,   //被生命收取失败
        YX111_1,   //传送出    hurt-boom失败音效
        YX112_1,   //传送入
        YX113_1,   //warmachine1 行走
        YX113_2,   //warmachine1
        YX115_2,   //warmachine1 死亡
        YX116_1,   //点击出发
        YX116_2,   //warmachine2的行走
        YX117_2,   //warmachine2的死亡
        SW_100,    //选人,朱佩斯
        SW_101,    //升级databend,红崎波
        SW_102,    //喷射火箭毒针daggers,小恶魔罗尼
        SW_105,    //踢,zhanyi,阿苏
        SW_107,    //血海洪流,coatl-attack,科蒂
        SW_109,    //diboluo -home,米莱娜
        SW_110,    //,, mars-attack,玛斯
        SW_112,    //average-skill forearmarmor,阿尔法的技能atc1
        SW_116,    //坏了sword_man_hurt,剑士伤害
        UI_Click,
        diaojinbi,
        shengli, //胜利
        shibai,  //失败
        diaoluozuanshi,
        bunengdian, //不能点的按钮
        dianji,
        /// <summary>
        /// Max is implicit and equals the count of tones above it. New tones go before it to keep
        /// that.
        /// </summary>
        Max

    }
    public enum LanguageType //语言种类
    {
        EN,  //英语
        CN, //简体中文
        FR, //法语
        GE, //德语
        IT, //意大利语
        RU, //俄语
        SP, //西班牙语
        PT, //葡萄牙语
        TA, //繁体中文
        TK, //土耳其语
    }

    public enum RewardVideoChanel//激励视频渠道类型
    {
        /// <summary>
        /// NONE is 0, so an unset channel means no reward video source.
        /// </summary>
        NONE,//无渠道
        UNITY,//UNITY渠道
        ADMOB,//ADMOB渠道
        CHARTBOOST,//CHARTBOOST渠道
    }

    public enum UiLayoutType {
        normal_twoBtn,
        special_twoBtn,
        normal_oneBtn,
        special_oneBtn,
    }

    public enum PoolInflationType
    {
        /// <summary>
        /// 每次充值增加一个数量，在数组下标最后位置；此种充值效率慢，对内存消耗小
        /// </summary>
        INCREMENT,
        /// <summary>
        /// 每次充值加倍容器，新扩充的一倍容量都是新池，在数组下标最后位置；此种充值效率块，对内存消耗大; 容量1，首次扩充到2；2再扩充到4，4扩充到8
        /// </summary>
        DOUBLE
    }


    public enum SceneTransitionType
    {
        TILES,
        PIXEL,
        DOOR,
        FADE,
        Cross,
    }
}
