/*
 * Keeps diamond-to-gold exchange entries and, once Init runs, an id-keyed lookup over the same
 * objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZendaRa.StrategyGameKit  {
    /// <summary>
    /// 钻石兑换金币配置
    /// </summary>
    [Serializable]
    public class Diamond2GoldDataConfig {
        public List<Diamond2GoldData> diamond2GoldDataList;
        public Dictionary<string, Diamond2GoldData> diamond2GoldDataDictionary;
        
        public void Init() {
            // A duplicate or null id throws here, and the dictionary stays null until this
            // succeeds.
            diamond2GoldDataDictionary = diamond2GoldDataList.ToDictionary(
            cd => cd.id,
            cd => cd
            );
        }
    }
}
