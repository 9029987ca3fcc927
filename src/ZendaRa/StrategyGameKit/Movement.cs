using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// One state of a Character: idle, walking, attacking, hurt, dying... The Character runs
    /// DoMove of the active movement every frame and plays its AnimationState.
    /// </summary>
    public class Movement : MonoBehaviour
    {
        protected Character character;

        public virtual AnimationState AnimationState
        {
            get { return AnimationState.IDLE0; }
        }

        public bool ShouldSnapToGround
        {
            get { return true; }
        }

        public virtual void Init(Character character)
        {
            this.character = character;
        }

        public virtual void DoMove()
        {
        }

        public virtual void GainingControl()
        {
        }

        public virtual void LosingControl()
        {
        }

        public virtual void SwitchDirection()
        {
        }

        /// <summary>
        /// Looks for the nearest target of the unit's target type (the opposing base when there is
        /// none nearer) and attacks it with the first attack whose distance (attackDistance_1 for
        /// the first attack, attackDistance_2 for the second) reaches it and whose cooldown is
        /// over. Returns whether any attack reaches it.
        /// </summary>
        protected bool AttackIfInRange()
        {
            AttackMovement attacks = character.Attacks;
            if (attacks == null)
            {
                return false;
            }
            float distance;
            Direction direction;
            Character target = CharacterLoader.Instance.GetNesrestCharacter(character, false, character.CharacterData.targetType, out distance, out direction);
            bool inRange = false;
            for (int i = 0; i < attacks.attacksDataList.Count; i++)
            {
                if (distance <= (i == 0 ? character.CharacterData.attackDistance_1 : character.CharacterData.attackDistance_2))
                {
                    inRange = true;
                    if (attacks.attacksDataList[i].currentCD <= 0)
                    {
                        character.SwitchHorizontalDirection(direction);
                        character.SwitchToAttackMovement(false, target.isBase, target, i);
                        break;
                    }
                }
            }
            return inRange;
        }
    }
}
