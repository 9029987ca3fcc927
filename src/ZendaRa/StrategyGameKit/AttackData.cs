/*
 * Serializable configuration for a single attack: its identity, type, display text, icon,
 * animation, length, segments, maximum cooldown, target type and active flags.
 */
namespace ZendaRa.StrategyGameKit
{
	using System;
	using UnityEngine;

	[Serializable]
	public class AttackData
	{
		public string id;
		public AttackType attackType;
		public PropType propType;

		public bool startActive;

		public string name;
		public string description;
		public string skillDescription;
		public String icon;
		public AnimationState animation;
		public int length;
		public string segments;
		public float CDMax;

		public bool isActive;
		public AttackTargetType targetType;


	}
}
