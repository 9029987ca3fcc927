using System;
using System.Collections.Generic;

namespace ZendaRa.StrategyGameKit  {

    /// <summary>
    /// 角色受击扣生命配置数据
    /// </summary>
    [Serializable]
    public class CharacterDamageDataConfig {
        /// <summary>
        /// 角色大数值表
        /// </summary>
        public List<CharacterDamageData> characterDamageDataList;
    }
}
