/*
 * Casts one 2D ray from the world position, along the direction rotated by the transform, and
 * returns the first hit on LayerMask. The ray reaches Length plus LookAhead. When Disabled, it
 * returns the shared empty hit instead. It also stores an IMob for callers.
 */
using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
    public class NoAllocationSmartcast : NoAllocationRaycast, IRaycastColliderWithIMob
    {
        public override RaycastHit2D GetRaycastHit()
        {
            if (Disabled)
            {
                return NoAllocationRaycast.EmptyRaycastHit;
            }

            Vector3 start = this.WorldPosition;
            Vector3 direction = Transform.rotation * (Vector3)this.GetDirection();
            float dist = Length + LookAhead;

            return Physics2D.Raycast(start, direction, dist, LayerMask);
        }

        protected const float minFeetLength = 0.33f;

        protected IMob character;

        public IMob Mob
        {
            get
            {
                return character;
            }

            set
            {
                character = value;
            }
        }

        /// <summary>
        /// The getter ignores the stored length and always returns 0.33, so the ray reaches 0.33
        /// plus LookAhead. Setting Length only changes the field.
        /// </summary>
        public override float Length
        {
            get
            {
                return minFeetLength;
            }

            set
            {
                length = value;
            }
        }
    }
}
