/*
 * Turns the serialized weapon list into a lookup keyed by each entry's id when Init runs; a
 * repeated or null id makes ToDictionary throw.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace ZendaRa.StrategyGameKit  {
    /// <summary>
    /// 武器配置
    /// </summary>
    [Serializable]
    public class WeaponConfig {
        [HideInInspector]
        public Dictionary<string, WeaponData> weaponDataDictionary;

        public List<WeaponData> weaponDataList;

        public void Init() {
            weaponDataDictionary = weaponDataList.ToDictionary(
            cd => cd.id,
            cd => cd
            );
        }
    }
}
