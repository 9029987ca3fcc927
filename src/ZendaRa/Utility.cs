using UnityEngine;

namespace ZendaRa
{
    public static class Utility
    {
        /// <summary>
        /// Sets the layer of the transform and of everything under it.
        /// </summary>
        public static void SetLayerId(Transform transform, int layer)
        {
            transform.gameObject.layer = layer;
            for (int i = 0; i < transform.childCount; i++)
            {
                SetLayerId(transform.GetChild(i), layer);
            }
        }
    }
}
