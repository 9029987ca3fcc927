using System;
using System.Collections.Generic;

namespace ZendaRa.StrategyGameKit  {
    /// <summary>
    /// 掉落包: one of its items is picked by chance
    /// </summary>
    [Serializable]
    public class DropPackageData {
        public string id;
        public List<DropItem> dropItemList;
    }

    [Serializable]
    public class DropItem {
        public GameCashType cashType;
        public int currency;
        /// <summary>
        /// 0..1
        /// </summary>
        public float chance;
    }
}
