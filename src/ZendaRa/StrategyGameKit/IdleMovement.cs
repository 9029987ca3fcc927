namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// Standing still (idleType 0: ready to fight, 1: at ease). A unit other than the archer
    /// attacks a target in range once its attack is ready, waits while it is not, and walks on
    /// when nothing is in range.
    /// </summary>
    public class IdleMovement : Movement
    {
        public int idleType;

        public override AnimationState AnimationState
        {
            get { return idleType == 1 ? AnimationState.IDLE1 : AnimationState.IDLE0; }
        }

        public override void GainingControl()
        {
            character.State = idleType == 1 ? CharacterState.IDLE_FREE : CharacterState.IDLE_FIGHT;
        }

        public override void DoMove()
        {
            character.RunCD();
            // Decides only once the idle clip shows, so a new attack always starts its own clip.
            if (character.isLeaderPlayer || character.AnimationState != AnimationState)
            {
                return;
            }
            if (!AttackIfInRange())
            {
                character.SwitchToGroundMovement(false);
            }
        }
    }
}
