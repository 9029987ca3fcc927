/*
 * Keeps global setting entries and indexes them by id in Init. Lookups need Init first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace ZendaRa.StrategyGameKit  {
    /// <summary>
    /// 全局数据配置类
    /// </summary>
    [Serializable]
    public class GlobalDataConfig {
        /// <summary>
        /// Hidden in the Inspector because Init rebuilds it from globalDataList, and a duplicate id
        /// throws there.
        /// </summary>
        [HideInInspector]
        public Dictionary<string, GlobalData> globalDataDictionary;

        public List<GlobalData> globalDataList;

        public void Init() {
            globalDataDictionary = globalDataList.ToDictionary(
            cd => cd.id,
            cd => cd
            );
        }
    }
}
