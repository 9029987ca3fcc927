/*
 * A BasicRaycast whose LayerMask reads and writes the inherited layerMask field. It also holds a
 * shared default hit that subclasses return when casting is turned off.
 */
using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
    public class NoAllocationRaycast : BasicRaycast
    {
        public static RaycastHit2D EmptyRaycastHit;

        public override int LayerMask
        {
            get
            {
                return layerMask;
            }

            set
            {
                layerMask = value;
            }
        }
    }
}
