using System;

namespace ZendaRa
{
    /// <summary>
    /// Kinds of unit an attack may hit, combined with |.
    /// </summary>
    [Flags]
    public enum AttackTargetType
    {
        ToGround = 1,
        ToSky = 2,
        ToBuilding = 4,
    }

    public enum CharacterType
    {
        Ground,
        Sky,
        Building,
        Magic,
        Base,
        Null,
    }

    public enum DeathType
    {
        Normal,
        RagDoll,
    }

    public enum GameCashType
    {
        GOLD,
        DIAMOND,
    }
}
