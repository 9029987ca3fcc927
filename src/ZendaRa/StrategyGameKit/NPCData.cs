using System;

namespace ZendaRa.StrategyGameKit  {
    /// <summary>
    /// 敌人配置: an opponent of a stage, the hero it is drawn as and its own stats
    /// </summary>
    [Serializable]
    public class NPCData {
        public string id;
        public string characterId;
        public string skeletonName;
        public float attack;
        public float defence;
        public float hp;
        public string aiId;
        public string dropPackageId;
        /// <summary>
        /// 0..1
        /// </summary>
        public float dropChance;
        public int mpProvide;
    }
}
