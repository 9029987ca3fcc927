/*
 * Casts one 2D physics ray whose origin, direction, length and layer mask all come from settable
 * properties. Subclasses can override LayerMask, Length and the cast itself.
 */
using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// A ray from Transform's position plus Extent, in the direction its RaycastType names, Length
    /// plus LookAhead long.
    /// </summary>
    public class BasicRaycast
    {
        protected int layerMask;
        protected float length;

        public MyRaycastType RaycastType { get; set; }
        public Vector3 Extent { get; set; }
        public Transform Transform { get; set; }
        public float LookAhead { get; set; }
        public bool Disabled { get; set; }

        public virtual int LayerMask
        {
            get { return layerMask; }
            set { layerMask = value; }
        }

        public virtual float Length
        {
            get { return length; }
            set { length = value; }
        }

        /// <summary>
        /// Extent is added in world axes and does not turn with Transform. Reading this before
        /// Transform is set throws.
        /// </summary>
        public Vector3 WorldPosition
        {
            get { return Transform.position + Extent; }
        }

        /// <summary>
        /// Any other type, including side right, falls through to the right.
        /// </summary>
        public Vector2 GetDirection()
        {
            switch (RaycastType)
            {
                case MyRaycastType.FOOT:
                    return Vector2.down;
                case MyRaycastType.HEAD:
                    return Vector2.up;
                case MyRaycastType.SIDE_LEFT:
                    return Vector2.left;
                default:
                    return Vector2.right;
            }
        }

        public virtual RaycastHit2D GetRaycastHit()
        {
            // LookAhead lengthens the ray past Length, so Length 0.5 with LookAhead 0.1 casts 0.6
            // units. A miss returns a hit whose collider is null.
            return Physics2D.Raycast(WorldPosition, GetDirection(), Length + LookAhead, LayerMask);
        }
    }
}
