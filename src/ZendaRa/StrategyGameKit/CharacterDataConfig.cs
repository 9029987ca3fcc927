/*
 * Keeps the character list and, after Init, an Id-keyed lookup over the same objects. Init runs
 * each entry's own Init before indexing it.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZendaRa.StrategyGameKit  {
    /// <summary>
    /// 角色数据配置类 初始数据
    /// </summary>
    [Serializable]
    public class CharacterDataConfig {
        public List<CharacterData> characterDataList;
        public Dictionary<string, CharacterData> characterDataDictionary;

        public void Init() {
            for (int a = 0; a < characterDataList.Count; a++) {
                characterDataList[a].Init();
            }

            // A repeated or null Id makes ToDictionary throw, and the dictionary then stays unset.
            characterDataDictionary = characterDataList.ToDictionary(
                cd => cd.Id,
                cd => cd
            );
        }
    }
}
