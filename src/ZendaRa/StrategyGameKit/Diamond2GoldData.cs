/*
 * Serializable config row that so far holds only an id.
 */
using System;

namespace ZendaRa.StrategyGameKit  {
    [Serializable]
    public class Diamond2GoldData {
        public string id;
    }
}
