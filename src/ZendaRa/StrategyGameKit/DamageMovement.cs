/*
 * Holds a struck unit in the damaged state for the hold time of the damage box that hit it.
 * Cooldowns keep running meanwhile, then the unit returns to idle.
 */
namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// Showing a hit: the HIT clip for the hit box's targetHoldDuration, then idle.
    /// </summary>
    public class DamageMovement : Movement
    {
        public DamageInfo damageinfo;
        private float holdTime;

        public override AnimationState AnimationState
        {
            get { return AnimationState.HIT; }
        }

        public override void GainingControl()
        {
            character.State = CharacterState.DAMAGED;
            // damageinfo must be set before control is gained, or this throws.
            holdTime = damageinfo.DamageBox.DamageBoxData.targetHoldDuration;
        }

        public override void DoMove()
        {
            character.RunCD();
            // A hold time of zero or less returns to idle on the first frame.
            holdTime -= TimeManager.FrameTime;
            if (holdTime <= 0)
            {
                character.SwitchToIdleMovement(false, 0);
            }
        }
    }
}
