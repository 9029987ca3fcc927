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
            // Key is characterId followed by the level in three digits, as the home carousel
            // builds it: id "1" level 12 gives "1012" and id "11" level 2 gives "11002".
            characterGrowDataDictionary = characterGrowDataList.ToDictionary(
                cd => ( cd.characterId + cd.level.ToString("D3") ),
                cd => cd
            );
        }
    }
}
