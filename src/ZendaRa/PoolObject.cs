/*
 * Marks a pooled component, one per GameObject, storing its pool name and pooled flag, with an
 * overridable InitOnce hook.
 */
using UnityEngine;

namespace ZendaRa
{
    [DisallowMultipleComponent]
    [AddComponentMenu("")]
    public class PoolObject : MonoBehaviour
    {
        [HideInInspector]
        public string poolName;
        [HideInInspector]
        public bool isPooled;

        /// <summary>
        /// 当脚本实例被加载时调用。仅调用一次，在没有被激活的情况下也可以被调用
        /// </summary>
        public virtual void InitOnce()
        {
            // does nothing
        }
    }
}
