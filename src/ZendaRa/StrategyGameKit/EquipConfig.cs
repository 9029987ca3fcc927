/*
 * Keeps equipment entries and indexes them by id when Init runs. Lookups need Init first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace ZendaRa.StrategyGameKit  {
    /// <summary>
    /// 角色装备配置
    /// </summary>
    [Serializable]
    public class EquipConfig {
        /// <summary>
        /// Hidden in the Inspector because Init rebuilds it from equipDataList, and a repeated id
        /// throws there.
        /// </summary>
        [HideInInspector]
        public Dictionary<string, EquipData> equipDataDictionary;

        public List<EquipData> equipDataList;        
        
        public void Init() {
            equipDataDictionary = equipDataList.ToDictionary(
            cd => cd.id,
            cd => cd
            );
        }
    }
}
