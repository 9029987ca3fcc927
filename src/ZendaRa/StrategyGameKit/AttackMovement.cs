using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// Attacking with attack CurrentAttack of attacksDataList (the unit's attackId_1, then
    /// attackId_2). On gaining control it starts the attack's cooldown and launches its segments
    /// ('|'-separated projectile or damage box ids, as its propType says), each after its own
    /// delayTime; FinishAttackJudge ends the attack when the clip is over.
    /// </summary>
    public class AttackMovement : Movement
    {
        public List<RuntimeAttackData> attacksDataList = new List<RuntimeAttackData>();
        public int CurrentAttack;
        public Character target;
        public Vector3 targetPosition;
        /// <summary>
        /// Whether the target is the opposing base.
        /// </summary>
        public bool attackBase;

        public override AnimationState AnimationState
        {
            get { return attacksDataList[CurrentAttack].attackData.animation; }
        }

        public override void Init(Character character)
        {
            base.Init(character);
            AddAttack(character.CharacterData.attackId_1);
            AddAttack(character.CharacterData.attackId_2);
        }

        private void AddAttack(string attackId)
        {
            AttackData attackData;
            if (StrategyGameData.Instance.attackDataConfig.attackDataDictionary.TryGetValue(attackId, out attackData))
            {
                attacksDataList.Add(new RuntimeAttackData(attackData, attackData.startActive ? 0 : attackData.CDMax));
            }
        }

        public void Clear()
        {
            attacksDataList.Clear();
            target = null;
        }

        public override void GainingControl()
        {
            character.State = CharacterState.ATTACK;
            attacksDataList[CurrentAttack].currentCD = attacksDataList[CurrentAttack].attackData.CDMax;
            StartCoroutine(Launch(attacksDataList[CurrentAttack].attackData));
        }

        /// <summary>
        /// A launch still waiting for its delay is dropped.
        /// </summary>
        public override void LosingControl()
        {
            StopAllCoroutines();
        }

        public override void DoMove()
        {
            character.RunCD(attacksDataList[CurrentAttack].attackData);
        }

        private IEnumerator Launch(AttackData attackData)
        {
            string[] segments = attackData.segments.Split('|');
            for (int i = 0; i < segments.Length; i++)
            {
                if (attackData.propType == PropType.Projectile)
                {
                    ProjectileData projectileData = StrategyGameData.Instance.attackDataConfig.projectileDataDictionary[segments[i]];
                    if (projectileData.delayTime > 0)
                    {
                        yield return new WaitForSeconds(projectileData.delayTime);
                    }
                    Projectile.CreateProjectile(projectileData, character, character.transform.position,
                        character.CurrentHorizontalDirection == Direction.Left ? Vector2.left : Vector2.right, target, targetPosition);
                }
                else
                {
                    DamageBoxData damageBoxData = StrategyGameData.Instance.attackDataConfig.damageBoxDataDictionary[segments[i]];
                    if (damageBoxData.delayTime > 0)
                    {
                        yield return new WaitForSeconds(damageBoxData.delayTime);
                    }
                    DamageBox.CreateDamageBox(null, damageBoxData, character);
                }
            }
        }

        /// <summary>
        /// Called when the attack clip is over (and by the archer's bow on every draw): back to
        /// idle if still attacking.
        /// </summary>
        public void FinishAttackJudge()
        {
            if (character.CurrentMovement == this)
            {
                character.SwitchToIdleMovement(false, 0);
            }
        }
    }
}
