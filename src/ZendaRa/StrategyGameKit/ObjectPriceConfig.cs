/*
 * Serializable holder for a plain list of shop price entries, with no lookup.
 */
using System;
using System.Collections.Generic;

namespace ZendaRa.StrategyGameKit  {
    /// <summary>
    /// 商店价格配置类
    /// </summary>
    [Serializable]
    public class ObjectPriceConfig {
        public List<ObjectPriceData> objectPriceDataList;
    }
}
