/*
 * Declares ray collider shape, pass-through behaviour and ray direction options, plus a link from
 * a collider to its mob.
 */
namespace ZendaRa.StrategyGameKit
{
    public enum BoxType
    {
        Circle,
        Square,
    }

    public enum PassThroughType
    {
        NotPass,    //  默认不能穿透，碰到就停下来
        DamagePass, //  传递伤害穿透
        NoDamagePass,//  传递不造成伤害的穿透
    }

    /// <summary>
    /// Values are bit masks: SIDES is 3, ALL is 15, and ANY equals ALL.
    /// </summary>
    public enum MyRaycastType
    {
        NONE,
        SIDE_LEFT = 1,
        SIDE_RIGHT = 2,
        FOOT = 4,
        HEAD = 8,
        SIDES = SIDE_LEFT | SIDE_RIGHT,
        ALL = FOOT | HEAD | SIDES,
        ANY = ALL,
    }

    public interface IRaycastColliderWithIMob
    {
        IMob Mob { get; set; }
    }
}
