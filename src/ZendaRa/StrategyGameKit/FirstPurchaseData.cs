/*
 * Serializable config row that so far contains just an id.
 */
using System;

namespace ZendaRa.StrategyGameKit  {
    [Serializable]
    public class FirstPurchaseData {
        public string id;
    }
}
