/*
 * Serializable config row holding an id and a trigger chance.
 */
using System;

namespace ZendaRa.StrategyGameKit  {
    [Serializable]
    public class AIData {
        public string id;
        public float triggerChance;
    }
}
