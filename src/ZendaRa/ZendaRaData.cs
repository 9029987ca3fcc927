/*
 * Holds the game's serializable configuration in a scriptable object: particles, scene
 * transitions, plugin keys, UI entries, fonts and in-app products. The small classes above are
 * plain data rows nested inside its arrays. ZendaRaData.Init publishes the asset as the static
 * Instance. It then prefixes each product's iapKey with the application identifier and indexes the
 * products by id for lookup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace ZendaRa
{
    [Serializable]
    public class DailyGiftInfo
    {
        public int day; //第几天
        public int coinCount;  //签到可以获得金币数量
    }

    [Serializable]
    public class SpecialRewardInfo : IapProduct
    {
        public int gold;         //金币数量
        public int silver;
    }

    [Serializable]
    public class ParticleObject
    {
        public ParticleType particleType;
        public string path;
        public bool notDestroy = false;
    }

    /// <summary>
    /// 场景类型转换成场景名称
    /// </summary>
    [System.Serializable]
    public class SceneTypeToName
    {
        public SceneType sceneType;
        public string sceneName;
    }
    /// <summary>
    /// 场景切换
    /// </summary>
    [System.Serializable]
    public class SceneTransition
    {
        public SceneTransitionType transitionType;
        public string prefabPath;
    }
    /// <summary>
    /// 场景类型转换成场景过渡效果
    /// </summary>
    [System.Serializable]
    public class SceneTypeToSceneTransition
    {
        public SceneType sceneType;
        public SceneTransitionType transition;
    }


    /// <summary>
    /// 场景切换配置文件
    /// </summary>
    [Serializable]
    public class SceneTransitionConfig
    {
        public SceneTypeToName[] sceneTypeToNameArray;
        public SceneTransition[] transitionArray;
        public SceneTypeToSceneTransition[] sceneToTransitionArray;
    }

    /// <summary>
    /// 平台插件相关的配置
    /// </summary>
    [Serializable]
    public class PluginManagerConfig
    {
        [Header("umeng")] public string umengAppKey; // 不同游戏初始化appkey
        public string umengPlatform;

        [Header("online parameter")] public string onlineConfigAppKey;

        [Header("admob")] public string admobAndroidBannerAds;
        public string admobAndroidInterstitialAds;
        public string admobAndroidVideoAds;

        public string admobIosBannerAds;
        public string admobIosInterstitialAds;
        public string admobIosVideoAds;

        [Header("unity ads")] public string unityAndroidVideoAds;
        public string unityIosVideoAds;

        [Header("leaderboard")] public string androidLeaderBoardKey;
        public string iosLeaderBoardKey;

        [Header("开发者邮件")] public string developerEmail;
    }

    [Serializable]
    public class UIConfig
    {
        public string name; //UI名称
        public string resoucePath; //资源文件
    }


    /// <summary>
    /// 关于字体的类型
    /// </summary>
    [Serializable]
    public class FontObject
    {
        public FontType fontType;
        public Font font;
    }

    /// <summary>
    /// 关于字体的配置，存储在数组里
    /// </summary>
    [Serializable]
    public class FontConfig
    {
        public Font defaultFont;
        public FontObject[] fontObjectArray;
    }

    /// <summary>
    /// 游戏数据配置文件
    /// </summary>
    public class ZendaRaData : XJScriptableObject
    {
        /// <summary>
        /// Assigned by Init, so it stays null until Init has run.
        /// </summary>
        public static ZendaRaData Instance;
        public ParticleObject[] particleObjectArray; //粒子对象
        public ClaimTimerObject[] claimTimerArray;
        public SceneTransitionConfig sceneTransitionConfig;
        public PluginManagerConfig pluginManagerConfig; //不同游戏的数据
        /// <summary>
        /// UI相关的配置
        /// </summary>
        public UIConfig[] uiConfig;
        public FontConfig fontConfig; //有关字体大小的配置和字体类型的配置
        /// <summary>
        /// Init edits these entries in place, so after Init each iapKey carries the application
        /// identifier prefix.
        /// </summary>
        public List<IapProduct> iapProductDataList;//展示在商店里，可进行购买调用的商品  
        /// <summary>
        /// Unity does not serialize a Dictionary, so this map exists only after Init builds it.
        /// </summary>
        public Dictionary<string, IapProduct> iapProductDataDictionary;//采用Linq转换成Dictionary格式，以id为键

        public override void Init()
        {
            // The instance that ran Init most recently replaces any earlier one.
            Instance = this;
            // Edits the list entries in place: with identifier "a.b.c", an iapKey of "gold"
            // becomes "a.b.c.gold". Running Init again leaves a prefixed key as it is.
            for (int i = 0; i < iapProductDataList.Count; i++)
            {
                IapProduct iapProduct = iapProductDataList[i];
                if (!iapProduct.iapKey.StartsWith(Application.identifier + "."))
                {
                    iapProduct.iapKey = Application.identifier + "." + iapProduct.iapKey;
                }
            }
            // ToDictionary throws an ArgumentException if two products share an id. The keys are
            // the ids, not the prefixed iapKey values, and the values are the same objects held in
            // the list. The map is rebuilt on every call.
            iapProductDataDictionary = iapProductDataList.ToDictionary(dd => dd.id, dd => dd);
        }
    }
}
