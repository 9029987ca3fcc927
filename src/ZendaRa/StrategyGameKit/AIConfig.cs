/*
 * Keeps the serialized AI entry list and, once Init runs, an id-keyed lookup over the same
 * objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZendaRa.StrategyGameKit  {
    /// <summary>
    /// AI配置类
    /// </summary>
    [Serializable]
    public class AIConfig {
        public List<AIData> aiList;
        public Dictionary<string, AIData> aiDictionary;

        public void Init() {
            // A repeated or null id makes ToDictionary throw, so ids must be unique.
            aiDictionary = aiList.ToDictionary(
                cd => cd.id,
                cd => cd
            );
        }
    }
}
