using System;
using System.Collections.Generic;
using System.Linq;

namespace ZendaRa.StrategyGameKit  {
    /// <summary>
    /// 角色数据配置类 成长数据
    /// </summary>
    [Serializable]
    public class CharacterGrowDataConfig {
        public List<CharacterGrowData> characterGrowDataList;
        public Dictionary<string, CharacterGrowData> characterGrowDataDictionary;

        public void Init() {
            // Key is characterId concatenated with level, so id "1" level 12 and id "11" level 2
            // both give "112" and make ToDictionary throw.
            characterGrowDataDictionary = characterGrowDataList.ToDictionary(
                cd => ( cd.characterId + cd.level.ToString() ),
                cd => cd
            );
        }
    }
}
