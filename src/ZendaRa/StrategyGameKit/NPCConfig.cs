/*
 * Keys the serialized NPC rows by id once Init runs. Buff_CallSkeleton reads opponents from this
 * dictionary.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZendaRa.StrategyGameKit  {
    /// <summary>
    /// 敌人配置类
    /// </summary>
    [Serializable]
    public class NPCConfig {
        public List<NPCData> npcDataList;
        public Dictionary<string, NPCData> npcDataDictionary;

        /// <summary>
        /// A null list, or a duplicate or null id, throws.
        /// </summary>
        public void Init() {
            npcDataDictionary = npcDataList.ToDictionary(
            cd => cd.id,
            cd => cd
            );
        }
    }
}
