/*
 * Keeps first-purchase entries and, once Init runs, an id-keyed lookup over the same objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZendaRa.StrategyGameKit  {

    /// <summary>
    /// 首充配置
    /// </summary>
    [Serializable]
    public class FirstPurchaseDataConfig {
        public List<FirstPurchaseData> FirstPurchaseDataList;
        public Dictionary<string, FirstPurchaseData> FirstPurchaseDataDictionary;
        
        public void Init() {
            // A duplicate or null id throws, and the dictionary stays null until this succeeds.
            FirstPurchaseDataDictionary = FirstPurchaseDataList.ToDictionary(
            cd => cd.id,
            cd => cd
            );
        }
    }
}
