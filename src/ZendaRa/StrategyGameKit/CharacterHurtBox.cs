/*
 * Turns hits delivered by a DamageBox into knockback, health loss and a state change on the bound
 * Character, which Init must set before Damage runs. Damage reads the attacker and box data from
 * the DamageInfo, writes Blood, posts CHANGE_BLOOD, then switches the owner to death or damage
 * movement.
 */
namespace ZendaRa.StrategyGameKit
{
	using System.Collections;
	using UnityEngine;

	public class CharacterHurtBox : MonoBehaviour, IHurtable
	{
		protected Character character;
		public HurtPosition hurtPosition;

		/// <summary>
		/// When true, the next Damage call sets the damage to int.MaxValue and clears the flag, so
		/// only one hit is affected; Init resets it.
		/// </summary>
		public bool isGuiding;

		public virtual Character Character
		{
			get
			{
				return character;
			}
		}

		public void Init(Character character)
		{
			this.character = character;
			isGuiding = false;
		}

		public virtual void Damage(DamageInfo info)
		{
			Character damageBoxCharacter = info.DamageBox.Character;
			DamageBoxData damageBoxData = info.DamageBox.DamageBoxData;


			Vector3 damageBoxPosition = info.DamageBox.transform.position;

			hurtPosition = info.HurtPosition;

			// Knockback needs a positive targetShift and a non-base target and pushes away from
			// the box, e.g. box x above AimPoint x pushes Left; SuperArmor stops the push but not
			// the effect.
			if (damageBoxData.targetShift > 0 && !character.isBase)
			{
				if (!character.ContainsBuff(BuffType.SuperArmor))
				{
					if (info.DamageBox.transform.position.x > character.AimPoint.x)
					{
						character.PushCharacter(damageBoxData.targetShift, damageBoxData.targetShiftTime, Direction.Left);
					}
					else
					{
						character.PushCharacter(damageBoxData.targetShift, damageBoxData.targetShiftTime, Direction.Right);
					}
				}

				ParticleManager.Instance.PlayEffect(damageBoxData.targetEffectId, damageBoxPosition, character.transform, character.CurrentHorizontalDirection);
			}

			/* Calculate the final damage value: 
			//	Attack * (1 - Defence * Rate / (Defence * Rate + 1)) + Value
			*/
			float damageValue = damageBoxCharacter.AttackValue * (1 - character.DefenceValue * StrategyGameData.Instance.globalDataConfig.globalDataList[11].value / (character.DefenceValue * StrategyGameData.Instance.globalDataConfig.globalDataList[11].value + 1)) + StrategyGameData.Instance.globalDataConfig.globalDataList[12].value;

			// Rounding comes before the head multiplier and buff bonus; e.g. Attack 100, Defence
			// 10, rate 0.1 gives 100 * (1 - 1/2) = 50, plus the flat value.
			damageValue = Mathf.Round(damageValue);
			if (info.DamageBox.Character.isLeaderPlayer && info.DamageBox.Character.isLeaderPlayer)
            {
				switch (hurtPosition)
                {
					// Double damage if player hit at head
					case HurtPosition.Head:
						damageValue *= 2;
						break;
					case HurtPosition.Body:
						 // No change if player hit at body
						damageValue *= 1;
						break;
				}
			}


			/* Extra damage value: 
				Some buff effect can cause damage value to change before being calculated
			*/
			float extraValue = 0;

			if (damageBoxCharacter.ContainsBuff(BuffType.FirstAttackAward))
			{
				extraValue += damageBoxCharacter.GetComponent<Buff_FirstAttackAward>().CalculateDamageChange(damageValue);
			}

            damageValue += extraValue;

            if (isGuiding)
            {
                damageValue = int.MaxValue;

                isGuiding = false;
            }

            // Self-targeting boxes leave Blood unchanged but still post CHANGE_BLOOD and run the
            // movement switch below.
            if ((info.DamageBox.DamageBoxData.attackTeamType & AttackTeamType.ToSelf) == 0) // 如果目标类型是选择自己，那么就不受到任何伤害。
			{
				character.Blood = Mathf.Clamp(character.Blood - damageValue, 0, character.MaxBlood);
			}

			Singleton<XJEventManager>.Instance.PostNotification(XJEventType.CHANGE_BLOOD, character, System.EventArgs.Empty);

			if (character.Blood <= 0)
			{
				character.SwitchToDeathMovement(false, info);
			}
			else
			{
				// A living character already in ATTACK keeps that state instead of switching to
				// the damage movement.
				if (character.State != CharacterState.ATTACK)
				{
					character.SwitchToDamageMovement(false, info);
				}
			}
		}

        private IEnumerator RagDoll()
        {
            GetComponent<Spine.Unity.Modules.SkeletonRagdoll2D>().enabled = true;
            GetComponent<Spine.Unity.Modules.SkeletonRagdoll2D>().Apply();
           yield return new WaitForSeconds(2.0f);
            GetComponent<Spine.Unity.Modules.SkeletonRagdoll2D>().enabled = false;
         }

    }


}
