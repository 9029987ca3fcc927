/*
 * Holds four serialized lists of attack, projectile, damage box and buff rows. Once Init has run,
 * each list also has a dictionary keyed by row id. AttackMovement and Buff_CallSkeleton look rows
 * up only through these dictionaries, so Init must run before any such lookup.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZendaRa.StrategyGameKit  {
    /// <summary>
    /// 攻击配置类: attacks, projectiles, damage boxes and buffs, each looked up by id
    /// </summary>
    [Serializable]
    public class AttackDataConfig {
        public List<AttackData> attackDataList;
        public Dictionary<string, AttackData> attackDataDictionary;
        public List<ProjectileData> projectileDataList;
        public Dictionary<string, ProjectileData> projectileDataDictionary;
        public List<DamageBoxData> damageBoxDataList;
        public Dictionary<string, DamageBoxData> damageBoxDataDictionary;
        public List<BuffData> buffDataList;
        public Dictionary<string, BuffData> buffDataDictionary;

        /// <summary>
        /// Rebuilds all four dictionaries from their lists. A null list, or a duplicate or null id,
        /// throws and leaves the later dictionaries unbuilt.
        /// </summary>
        public void Init() {
            attackDataDictionary = attackDataList.ToDictionary(cd => cd.id, cd => cd);
            projectileDataDictionary = projectileDataList.ToDictionary(cd => cd.id, cd => cd);
            damageBoxDataDictionary = damageBoxDataList.ToDictionary(cd => cd.id, cd => cd);
            buffDataDictionary = buffDataList.ToDictionary(cd => cd.id, cd => cd);
        }
    }
}
