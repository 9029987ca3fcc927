/*
 * Steps a unit backward each frame at speed_back until dodgeDistance is used up. Cooldowns keep
 * ticking meanwhile.
 */
namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// Backing away from the unit's facing at its speed_back for dodgeDistance, then idle.
    /// </summary>
    public class DodgeMovement : Movement
    {
        public float dodgeDistance;
        private float distanceLeft;

        public override AnimationState AnimationState
        {
            get { return AnimationState.BACK; }
        }

        public override void GainingControl()
        {
            character.State = CharacterState.DODGE;
            // Reset on every gain, so each dodge covers the full distance.
            distanceLeft = dodgeDistance;
        }

        public override void DoMove()
        {
            character.RunCD();
            float step = character.CharacterData.speed_back * TimeManager.FrameTime;
            // The step goes against the facing, so a unit facing left moves right. For example,
            // speed_back 2 and dodgeDistance 1 end after about half a second, and the last step
            // may overshoot.
            character.Translate(character.CurrentHorizontalDirection == Direction.Left ? step : -step, 0);
            distanceLeft -= step;
            if (distanceLeft <= 0)
            {
                character.SwitchToIdleMovement(false, 0);
            }
        }
    }
}
