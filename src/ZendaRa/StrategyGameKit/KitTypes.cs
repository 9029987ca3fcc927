using System;

namespace ZendaRa.StrategyGameKit
{
    public enum GameMode
    {
        Normal,
        Endless,
        Teddy,
    }

    /// <summary>
    /// Teams an attack may hit, combined with |.
    /// </summary>
    [Flags]
    public enum AttackTeamType
    {
        ToSelf = 1,
        ToAllOpponent = 2,
        ToAllTeammate = 4,
    }

    /// <summary>
    /// Normal hits the one nearest target; Multiple hits every target in the box.
    /// </summary>
    public enum AttackCountType
    {
        Normal,
        Multiple,
    }
}
