namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// Walking toward the opposing base at speed; stops to attack (or to wait for the attack)
    /// when a target comes in range.
    /// </summary>
    public class GroundMovement : Movement
    {
        public float speed;
        public float speed_warning;

        public override AnimationState AnimationState
        {
            get { return AnimationState.MOBILE0; }
        }

        public void Clear()
        {
            speed = 0;
            speed_warning = 0;
        }

        public override void GainingControl()
        {
            character.State = CharacterState.GROUND;
            character.SwitchHorizontalDirection(Direction.FaceOpponentBase);
        }

        public override void DoMove()
        {
            character.RunCD();
            if (AttackIfInRange())
            {
                if (character.CurrentMovement == this)
                {
                    character.SwitchToIdleMovement(false, 0);
                }
                return;
            }
            float step = speed * TimeManager.FrameTime;
            character.Translate(character.CurrentHorizontalDirection == Direction.Left ? -step : step, 0);
        }
    }
}
