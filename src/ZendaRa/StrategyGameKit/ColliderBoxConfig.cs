/*
 * Serialized pair of prefab paths for square and circle collider boxes.
 */
using System;

namespace ZendaRa.StrategyGameKit  {
    /// <summary>
    /// 碰撞盒预制件配置
    /// </summary>
    [Serializable]
    public class ColliderBoxConfig {
        public string squreBoxPrefabPath;
        public string circleBoxPrefabPath;
    }
}
