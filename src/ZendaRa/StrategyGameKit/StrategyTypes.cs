/*
 * Declares the option sets used in combat: attack kinds, buff kinds, character states, damage
 * kinds, offset space, projectile path shapes, prop kinds and rotation behaviour.
 */
namespace ZendaRa.StrategyGameKit
{
    public enum AttackType
    {
        NormalAttack,
        Skill,
        PassiveAttack,
    }

    /// <summary>
    /// None is the first member, so a default BuffType value is None.
    /// </summary>
    public enum BuffType
    {
        None,
        Rush,
        FinalDamageChange_Distance,
        FinalDamageChange_Time,
        AutoCure,
        FirstAttackAward,
        CallSkeleton,
        SuperArmor,
        PassThrough,
        SlowDown,
    }

    public enum CharacterState
    {
        IDLE_FIGHT,
        IDLE_FREE,
        GROUND,
        AIR,
        DAMAGED,
        DEAD,
        BEATUP,
        STANDUP,
        ATTACK,
        DODGE,
        Recycle,
    }

    public enum DamageType
    {
        NONE,
        BLOOD,
        ENERGY_MAX,
        ENERGY_TIME,
        MANUAL_TIME,
        NORMAL_TIME,
        ATTACK,
        DEFENCE,
    }

    public enum OffsetType
    {
        Local,
        World,
    }

    /// <summary>
    /// Each name pairs a shape, straight line or parabola, with whether the path aims at a target.
    /// </summary>
    public enum PathType
    {
        StraightLine_NoTarget,
        Parabola_NoTarget,
        StraightLine_AimTarget,
        Parabola_AimTarget,
    }

    public enum PropType
    {
        Projectile,
        DamageBox,
    }

    public enum RotateType
    {
        Freezing,
        WithVelocity,
        Random,
    }
}
