/*
 * Keeps drop package entries and, once Init runs, an id-keyed lookup over the same objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZendaRa.StrategyGameKit  {
    /// <summary>
    /// 掉落包配置
    /// </summary>
    [Serializable]
    public class DropPackageConfig {
        public List<DropPackageData> dropPackageDataList;
        public Dictionary<string, DropPackageData> dropPackageDataDictionary;
        
        public void Init() {
            // Any repeated or null id throws, so ids in the list must be unique.
            dropPackageDataDictionary = dropPackageDataList.ToDictionary(
            cd => cd.id,
            cd => cd
            );
        }
    }
}
