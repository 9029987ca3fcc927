using System;

namespace ZendaRa.StrategyGameKit  {
    /// <summary>
    /// 装备: a hat or suit of the archer
    /// </summary>
    [Serializable]
    public class EquipData {
        public string id;
        public float defence;
        public float hp;
        public string equipSpriteName;
    }
}
