/*
 * One named number: an id string paired with a float value.
 */
using System;

namespace ZendaRa.StrategyGameKit  {
    /// <summary>
    /// 全局数值
    /// </summary>
    [Serializable]
    public class GlobalData {
        public string id;
        public float value;
    }
}
