/*
 * Serializable config row that currently stores only an id.
 */
using System;

namespace ZendaRa.StrategyGameKit  {
    [Serializable]
    public class ObjectPriceData {
        public string id;
    }
}
