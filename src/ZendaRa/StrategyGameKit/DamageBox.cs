/*
 * Pooled hitbox that finds characters overlapping its shape each frame and hands them to
 * CharacterHurtBox.Damage, then applies the box's buffs. CreateDamageBox takes an object from the
 * pool, places it at the owner or projectile with the offset mirrored by facing, and calls Init,
 * which chooses the physics layer mask from the team flags and starts the lifetime timer. Update
 * casts the shape, filters hits by team and target type, and either strikes one chosen target and
 * returns the box to the pool at once, or strikes every valid target. targetHashSet holds the
 * characters this box has already processed, so each is struck at most once per lifetime.
 */
namespace ZendaRa.StrategyGameKit
{
	using System.Collections;
	using System.Collections.Generic;
	using UnityEngine;

	public class DamageBox : PoolObject
	{
		/// <summary>
		/// Size of the cast and target buffers; a cast records at most this many overlaps per
		/// frame.
		/// </summary>
		private const int MAX_HIT = 10;

		protected float duration;

		/// <summary>
		/// Instance IDs of the parent transforms of hurt boxes already processed; cleared whenever
		/// the box goes back to the pool.
		/// </summary>
		protected HashSet<int> targetHashSet;

		protected DamageBoxData damageBoxData;

		//Character
		protected Character character;

		/// <summary>
		/// Hit buffer filled by the NonAlloc casts; targetCharacterHurBoxArray and hurtTags are
		/// parallel lists where index i holds a target and its collider's tag.
		/// </summary>
		protected RaycastHit2D[] raycastHit2DArray;
		protected CharacterHurtBox[] targetCharacterHurBoxArray;

		protected int layerMask;

		private string[] hurtTags;

		public DamageBoxData DamageBoxData
		{
			get
			{
				return damageBoxData;
			}
		}

		public Character Character
		{
			get
			{
				return character;
			}
		}

		public virtual void Init(DamageBoxData damageBoxData, Character parent)
		{
			// The buffers are allocated again on every Init, that is, on every reuse from the
			// pool.
			raycastHit2DArray = new RaycastHit2D[MAX_HIT];
			targetCharacterHurBoxArray = new CharacterHurtBox[MAX_HIT];
			hurtTags = new string[MAX_HIT];

			character = parent;
			this.damageBoxData = damageBoxData;

			duration = damageBoxData.duration;
			if (targetHashSet == null)
			{
				targetHashSet = new HashSet<int>();
			}

			// The checks run in order and a later match overwrites an earlier mask; e.g. a Player
			// owner with only ToAllOpponent casts on the "Opponent" layer, while ToSelf selects
			// the owner's own team layer.
			if (character.TeamType == TeamType.Player)
			{
				if ((damageBoxData.attackTeamType & AttackTeamType.ToAllOpponent) != 0 && (damageBoxData.attackTeamType & AttackTeamType.ToAllTeammate) == 0)
				{
					layerMask = 1 << LayerMask.NameToLayer("Opponent");
				}

				if ((damageBoxData.attackTeamType & AttackTeamType.ToAllOpponent) == 0 && (damageBoxData.attackTeamType & AttackTeamType.ToAllTeammate) != 0)
				{
					layerMask = 1 << LayerMask.NameToLayer("Player");
				}

				if ((damageBoxData.attackTeamType & AttackTeamType.ToSelf) != 0)
				{
					layerMask = 1 << LayerMask.NameToLayer("Player");
				}

				if ((damageBoxData.attackTeamType & AttackTeamType.ToAllOpponent) != 0 && (damageBoxData.attackTeamType & AttackTeamType.ToAllTeammate) != 0)
				{
					// Both opponent and teammate flags combine the two layers, and this overrides
					// the ToSelf mask set just above.
					layerMask = 1 << LayerMask.NameToLayer("Player") | 1 << LayerMask.NameToLayer("Opponent");
				}
			}
			else if (character.TeamType == TeamType.Opponent)
			{
				if ((damageBoxData.attackTeamType & AttackTeamType.ToAllOpponent) != 0 && (damageBoxData.attackTeamType & AttackTeamType.ToAllTeammate) == 0)
				{
					layerMask = 1 << LayerMask.NameToLayer("Player");
				}

				if ((damageBoxData.attackTeamType & AttackTeamType.ToAllOpponent) == 0 && (damageBoxData.attackTeamType & AttackTeamType.ToAllTeammate) != 0)
				{
					layerMask = 1 << LayerMask.NameToLayer("Opponent");
				}

				if ((damageBoxData.attackTeamType & AttackTeamType.ToSelf) != 0)
				{
					layerMask = 1 << LayerMask.NameToLayer("Opponent");
				}

				if ((damageBoxData.attackTeamType & AttackTeamType.ToAllOpponent) != 0 && (damageBoxData.attackTeamType & AttackTeamType.ToAllTeammate) != 0)
				{
					layerMask = 1 << LayerMask.NameToLayer("Player") | 1 << LayerMask.NameToLayer("Opponent");
				}
			}

			AudioManager.Instance.PlayTone(damageBoxData.toneId);

			// Lifetime timer; a Normal box that hits something is returned to the pool earlier
			// from Update.
			StartCoroutine(Remove());
		}


		private IEnumerator Remove()
		{
			yield return new WaitForSeconds(duration);

			ResourceManager.Instance.ReturnObjectToPool(gameObject);

			// Clearing after the return lets the next reuse strike the same characters again.
			targetHashSet.Clear();
		}

		private void Update()
		{
			if (character == null)
			{
				return;
			}

			// A box whose owner has died stops dealing damage, though its timer still runs.
			if (character.IsDead)
			{
				return;
			}

			int raycastHit2DNumber = 0;
			switch (damageBoxData.boxType)
			{
				case BoxType.Square:
					// Zero distance and a zero direction make these casts act as overlap tests at
					// the box's current position.
					raycastHit2DNumber = Physics2D.BoxCastNonAlloc(new Vector2(transform.position.x, transform.position.y), damageBoxData.boxSize, 0.0f, Vector2.zero, raycastHit2DArray, 0, layerMask);
					break;
				case BoxType.Circle:
					// The circle's radius is half of boxSize.x, so boxSize.x is the diameter.
					raycastHit2DNumber = Physics2D.CircleCastNonAlloc(new Vector2(transform.position.x, transform.position.y), damageBoxData.boxSize.x / 2, Vector2.zero, raycastHit2DArray, 0, layerMask);
					break;
			}

			if (raycastHit2DNumber <= 0)
			{
				return;
			}

			int gameObjectInstanceID = 0;

			int targetCharacterHurBoxNumber = 0;
			for (int i = 0; i < raycastHit2DNumber; i++)
			{
				CharacterHurtBox characterHurtBox = raycastHit2DArray[i].collider.transform.GetComponentInParent<CharacterHurtBox>();
				if (characterHurtBox == null)
				{
					continue;
				}
				if (characterHurtBox.GetComponentInParent<Character>().IsDead)
				{
					continue;
				}
				// The ID is recorded before the team and type filters below, so a character
				// rejected here is not examined again by this box.
				gameObjectInstanceID = characterHurtBox.transform.parent.GetInstanceID();
				//HashSet里包含了，弹过站起来了。
				if (targetHashSet.Contains(gameObjectInstanceID))
				{
					continue;
				}

				targetHashSet.Add(gameObjectInstanceID);
				//if 血是生命体的基地，而且是敌对阵营，那就可以伤害
				if (characterHurtBox.GetComponentInParent<Character>().CharacterData.selfType == CharacterType.Base && characterHurtBox.GetComponentInParent<Character>().TeamType != this.character.TeamType)
				{
					targetCharacterHurBoxArray[targetCharacterHurBoxNumber] = characterHurtBox;
					hurtTags[targetCharacterHurBoxNumber] = raycastHit2DArray[i].collider.gameObject.tag;
					targetCharacterHurBoxNumber++;
				}
				else
				{
					// With ToSelf, the owner itself is accepted even though the team checks below
					// would otherwise apply.
					if ((damageBoxData.attackTeamType & AttackTeamType.ToSelf) != 0 && characterHurtBox.Character == this.character)
					{
						targetCharacterHurBoxArray[targetCharacterHurBoxNumber] = characterHurtBox;
						hurtTags[targetCharacterHurBoxNumber] = raycastHit2DArray[i].collider.gameObject.tag;
						targetCharacterHurBoxNumber++;
					}
					else
					{
						// Each skipped case lacks the flag for the target's team or its
						// CharacterType; a target passing all five checks is kept.
						if ((damageBoxData.attackTeamType & AttackTeamType.ToAllOpponent) == 0 && characterHurtBox.Character.TeamType != this.character.TeamType)
						{
							continue;
						}

						if ((damageBoxData.attackTeamType & AttackTeamType.ToAllTeammate) == 0 && characterHurtBox.Character.TeamType == this.character.TeamType)
						{
							continue;
						}

						if ((damageBoxData.attackTargetType & AttackTargetType.ToGround) == 0 && characterHurtBox.Character.CharacterData.selfType == CharacterType.Ground)
						{
							continue;
						}

						if ((damageBoxData.attackTargetType & AttackTargetType.ToSky) == 0 && characterHurtBox.Character.CharacterData.selfType == CharacterType.Sky)
						{
							continue;
						}

						if ((damageBoxData.attackTargetType & AttackTargetType.ToBuilding) == 0 && characterHurtBox.Character.CharacterData.selfType == CharacterType.Building)
						{
							continue;
						}

						targetCharacterHurBoxArray[targetCharacterHurBoxNumber] = characterHurtBox;
						hurtTags[targetCharacterHurBoxNumber] = raycastHit2DArray[i].collider.gameObject.tag;
						targetCharacterHurBoxNumber++;
					}

				}

			}

			if (targetCharacterHurBoxNumber <= 0)
			{
				return;
			}

			// One DamageInfo is shared by all targets; its HurtPosition is overwritten before each
			// Damage call.
			DamageInfo damageInfo = new DamageInfo(this);

			// Normal mode strikes a single target: the nearest by horizontal distance from the
			// owner, ties within 0.03 broken by the highest SortingOrder.
			if (damageBoxData.attackCountType == AttackCountType.Normal)
			{
				float value = float.MaxValue;
				float currentX = character.transform.position.x;
				int filterNumber = 0;
				
				float range = 0.03f;
				
				int targetIndex = -1;

				//find the forward target
				for (int i = 0; i < targetCharacterHurBoxNumber; i++)
				{
					// Only x is compared; e.g. distances 1.00, 1.02 and 1.50 give a nearest of
					// 1.00.
					float temp = Mathf.Abs(currentX - targetCharacterHurBoxArray[i].transform.position.x);
					if (value > temp)
					{
						value = temp;
					}
				}

				//store the same distance as forward target
				for (int i = 0; i < targetCharacterHurBoxNumber; i++)
				{
					float temp = Mathf.Abs(currentX - targetCharacterHurBoxArray[i].transform.position.x);
					// With the example above, 1.00 and 1.02 stay (difference 0.02 is below 0.03)
					// and 1.50 is dropped.
					if (Mathf.Abs(temp - value) < range)
					{
						// Compacting in place is valid because filterNumber never passes i. Each
						// target keeps its own collider tag.
						hurtTags[filterNumber] = hurtTags[i];
						targetCharacterHurBoxArray[filterNumber++] = targetCharacterHurBoxArray[i];
					}
				}

				
				//find the target who has the largest sorting order in current zChange
				int sortingOrder = int.MinValue;
				for (int i = 0; i < filterNumber; i++)
				{
					int sortOrder = targetCharacterHurBoxArray[i].Character.SortingOrder;
					// Strict comparison keeps the earliest filtered target when sorting orders are
					// equal.
					if (sortingOrder < sortOrder)
					{
						sortingOrder = sortOrder;
						targetIndex = i;
					}
				}

				//deal damage
				if (targetIndex != -1)
				{
					// Collider tags map to hurt locations here: "Head" gives Head and every other
					// tag gives Body.
					switch (hurtTags[targetIndex])
					{
						case "Head":
							targetCharacterHurBoxArray[targetIndex].hurtPosition = HurtPosition.Head;
							break;
						case "Body":
							targetCharacterHurBoxArray[targetIndex].hurtPosition = HurtPosition.Body;
							break;
						default:
							targetCharacterHurBoxArray[targetIndex].hurtPosition = HurtPosition.Body;
							break;
					}

					damageInfo.HurtPosition = targetCharacterHurBoxArray[targetIndex].hurtPosition;

					// Dead or rolling targets take no damage, but the box is still returned to the
					// pool and buffs still apply below.
					if (!targetCharacterHurBoxArray[targetIndex].Character.IsDead && !targetCharacterHurBoxArray[targetIndex].Character.isRollingLog)
					{
						targetCharacterHurBoxArray[targetIndex].Damage(damageInfo);
					}

					// Returning the box right after the first strike is what limits a Normal box
					// to one target.
					ResourceManager.Instance.ReturnObjectToPool(gameObject);

					targetHashSet.Clear();

					DealWithBuffIfExist(character, targetCharacterHurBoxArray[targetIndex]);
				}
			}
			else
			{
				// Every other count type strikes each filtered target in this frame.
				for (int i = 0; i < targetCharacterHurBoxNumber; i++)
				{
					// Unlike the Normal branch, tags other than Head and Body leave the hurt box's
					// stored hurtPosition unchanged.
					switch (hurtTags[i])
					{
						case "Head":
							targetCharacterHurBoxArray[i].hurtPosition = HurtPosition.Head;
							break;
						case "Body":
							targetCharacterHurBoxArray[i].hurtPosition = HurtPosition.Body;
							break;
					}

					damageInfo.HurtPosition = targetCharacterHurBoxArray[i].hurtPosition;

                    //Is suffer character not dead and not rolling
                    if (!targetCharacterHurBoxArray[i].Character.IsDead && !targetCharacterHurBoxArray[i].Character.isRollingLog)
					{
						targetCharacterHurBoxArray[i].Damage(damageInfo);
					}

					// Buffs are applied even when the damage call above was skipped.
					DealWithBuffIfExist(character, targetCharacterHurBoxArray[i]);
				}
			}
		}

		/// <summary>
		/// Applies each buff listed in the box data to the sufferer; buffId holds IDs separated by
		/// '|', e.g. "a|b" looks up "a" and "b" in turn.
		/// </summary>
		protected void DealWithBuffIfExist(Character character_causer, CharacterHurtBox hurtBox_suffer)
		{
			var buff = default(Buff);
			string[] buffIdArray = damageBoxData.buffId.Split('|');
			for (int i = 0; i < buffIdArray.Length; i++)
			{
				var buffDataDictionary = StrategyGameData.Instance.attackDataConfig.buffDataDictionary;
				// IDs missing from buffDataDictionary are skipped without error.
				if (buffDataDictionary.ContainsKey(buffIdArray[i]))
				{
					BuffData buffData = buffDataDictionary[buffIdArray[i]];

					switch (buffData.buffType)
					{
						case BuffType.AutoCure:
							// Each buff type is added only when the sufferer has no component of
							// that type yet, so an existing buff is not replaced or stacked.
							if (!hurtBox_suffer.Character.transform.HasComponent<Buff_Cure>())
							{
								buff = hurtBox_suffer.Character.gameObject.AddComponent<Buff_Cure>();
								InitBuff(buff, buffData, character_causer, hurtBox_suffer.Character);
							}
							else
							{
								Debug.Log(character.name + "的治疗Buff被" + hurtBox_suffer.Character.name + "身上已有的治疗Buff顶回去了, 没加上");
							}
							break;
						case BuffType.FinalDamageChange_Distance:
							if (!hurtBox_suffer.Character.transform.HasComponent<Buff_FinalDamageChange_Distance>())
							{
								buff = hurtBox_suffer.Character.gameObject.AddComponent<Buff_FinalDamageChange_Distance>();
								InitBuff(buff, buffData, character_causer, hurtBox_suffer.Character);
							}
							break;
						case BuffType.CallSkeleton:
							if (!hurtBox_suffer.Character.transform.HasComponent<Buff_CallSkeleton>())
							{
								buff = hurtBox_suffer.Character.gameObject.AddComponent<Buff_CallSkeleton>();
								InitBuff(buff, buffData, character_causer, hurtBox_suffer.Character);
							}
							break;
						case BuffType.SuperArmor:
							if (!hurtBox_suffer.Character.transform.HasComponent<Buff_SuperArmor>())
							{
								buff = hurtBox_suffer.Character.gameObject.AddComponent<Buff_SuperArmor>();
								InitBuff(buff, buffData, character_causer, hurtBox_suffer.Character);
								}
							break;
						case BuffType.PassThrough:
							if (!hurtBox_suffer.Character.transform.HasComponent<Buff_PassThrough>())
							{
								buff = hurtBox_suffer.Character.gameObject.AddComponent<Buff_PassThrough>();
								InitBuff(buff, buffData, character_causer, hurtBox_suffer.Character);
							}
							break;
						case BuffType.FirstAttackAward:
							if (!hurtBox_suffer.Character.transform.HasComponent<Buff_FirstAttackAward>())
							{
								buff = hurtBox_suffer.Character.gameObject.AddComponent<Buff_FirstAttackAward>();
								InitBuff(buff, buffData, character_causer, hurtBox_suffer.Character);
							}
							break;
						case BuffType.Rush:
							if (!hurtBox_suffer.Character.transform.HasComponent<Buff_Rush>())
							{
								buff = hurtBox_suffer.Character.gameObject.AddComponent<Buff_Rush>();
								InitBuff(buff, buffData, character_causer, hurtBox_suffer.Character);
							}
							break;
						case BuffType.SlowDown:
							if (!hurtBox_suffer.Character.transform.HasComponent<Buff_SlowDown>())
							{
								buff = hurtBox_suffer.Character.gameObject.AddComponent<Buff_SlowDown>();
								InitBuff(buff, buffData, character_causer, hurtBox_suffer.Character);
							}
							break;
					}
				}
			}
		}

		/// <summary>
		/// Initialises the new buff component and plays its effect on the sufferer, facing Right
		/// when the box lies strictly right of the causer and Left otherwise.
		/// </summary>
		private void InitBuff(Buff buff, BuffData buffData, Character causer, Character sufferer)
		{
			buff.Init(buffData, causer, sufferer);
			int facing = transform.position.x > causer.transform.position.x ? 1 : -1;

			if (facing == 1)
			{
				ParticleManager.Instance.PlayEffect(buffData.effectId, sufferer.transform.position, sufferer.transform, Direction.Right);
			}
			if (facing == -1)
			{
				ParticleManager.Instance.PlayEffect(buffData.effectId, sufferer.transform.position, sufferer.transform, Direction.Left);
			}
		}

		/// <summary>
		/// Takes a box from the "damage_box" pool, places and rotates it, initialises it for the
		/// owner and plays the box's particle effect; nothing happens if the pool returns null.
		/// </summary>
		public static void CreateDamageBox(Projectile projectile, DamageBoxData damageBoxData, Character character)
		{
			GameObject damageObj = ResourceManager.Instance.GetObjectFromPool("damage_box", true);
			if (damageObj != null)
			{
				// Facing Left mirrors the x offset; a projectile supplies the anchor and rotation,
				// otherwise the owner's position with no rotation is used.
				if (character.CurrentHorizontalDirection == Direction.Left)
				{
					if (projectile != null)
					{
						damageObj.transform.position = projectile.transform.position + new Vector3(-damageBoxData.offset.x, damageBoxData.offset.y, damageBoxData.offset.z);
						damageObj.transform.rotation = projectile.transform.rotation;
					}
					else
					{
						damageObj.transform.position = character.transform.position + new Vector3(-damageBoxData.offset.x, damageBoxData.offset.y, damageBoxData.offset.z);
						damageObj.transform.rotation = Quaternion.identity;
					}
				}

				if (character.CurrentHorizontalDirection == Direction.Right)
				{
					if (projectile != null)
					{
						damageObj.transform.position = projectile.transform.position + new Vector3(damageBoxData.offset.x, damageBoxData.offset.y, damageBoxData.offset.z);
						damageObj.transform.rotation = projectile.transform.rotation;
					}
					else
					{
						damageObj.transform.position = character.transform.position + new Vector3(damageBoxData.offset.x, damageBoxData.offset.y, damageBoxData.offset.z);
						damageObj.transform.rotation = Quaternion.identity;
					}
				}


				// Init runs after positioning, since Init starts the lifetime and Update casts
				// from the box's current position.
				damageObj.GetComponent<DamageBox>().Init(damageBoxData, character);

				if (character != null)
				{
					if (damageBoxData.particleOffsetType == OffsetType.World)
					{
						// World offsets are turned a quarter turn counterclockwise, e.g.
						// particleOffset (1, 0) becomes (0, 1).
						Vector3 offset = new Vector3(-damageBoxData.particleOffset.y, damageBoxData.particleOffset.x, 0);
						ParticleManager.Instance.PlayEffect(damageBoxData.effectId, Quaternion.identity, offset + damageObj.transform.position);
					}
					else
					{
						// Standard 2D rotation of the offset by the box's z angle: at 0 degrees
						// (1, 0) stays (1, 0), at 90 degrees it becomes (0, 1).
						var rotateEffect = new Vector3(
							damageBoxData.particleOffset.x * Mathf.Cos(damageObj.transform.rotation.eulerAngles.z / 180 * Mathf.PI) - damageBoxData.particleOffset.y * Mathf.Sin(damageObj.transform.rotation.eulerAngles.z / 180 * Mathf.PI),
							damageBoxData.particleOffset.x * Mathf.Sin(damageObj.transform.rotation.eulerAngles.z / 180 * Mathf.PI) + damageBoxData.particleOffset.y * Mathf.Cos(damageObj.transform.rotation.eulerAngles.z / 180 * Mathf.PI),
							0);
						ParticleManager.Instance.PlayEffect(damageBoxData.effectId, damageObj.transform.rotation, rotateEffect + damageObj.transform.position);
					}
				}
			}
		}
	}
}
