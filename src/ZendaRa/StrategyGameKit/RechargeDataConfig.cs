/*
 * Keeps recharge entries and, once Init runs, an id-keyed lookup over the same objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZendaRa.StrategyGameKit  {
    /// <summary>
    /// 充值配置
    /// </summary>
    [Serializable]
    public class RechargeDataConfig {
        public List<RechargeData> rechargeDataList;
        public Dictionary<string, RechargeData> rechargeDataDictionary;
        
        public void Init() {
            // A repeated or null id throws, and the dictionary stays null until this succeeds.
            rechargeDataDictionary = rechargeDataList.ToDictionary(
            cd => cd.id,
            cd => cd
            );
        }
    }
}
