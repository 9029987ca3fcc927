/*
 * Declares the two teams and the stat contract of a combatant: id, blood and its maximum, attack,
 * defence, team and sorting order.
 */
namespace ZendaRa.StrategyGameKit
{
    public enum TeamType
    {
        Player,
        Opponent,
    }

    public interface IStrategy
    {
        string CharacterId { get; set; }
        float MaxBlood { get; set; }
        float Blood { get; set; }
        TeamType TeamType { get; set; }
        float DefenceValue { get; set; }
        float AttackValue { get; set; }
        int SortingOrder { get; set; }
    }
}
