/*
 * Serializable config row that so far carries only an id.
 */
using System;

namespace ZendaRa.StrategyGameKit  {
    [Serializable]
    public class CharacterDamageData {
        public string id;
    }
}
