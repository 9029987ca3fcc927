/*
 * Carries the details of a death to event handlers: the character that died, its team, and a
 * Killer that neither constructor sets.
 */
using System;

public class DeathEventArgs : EventArgs
{
    public ZendaRa.StrategyGameKit.Character Killer { set; get; }

    public ZendaRa.StrategyGameKit.Character Character { set; get; }

    public ZendaRa.StrategyGameKit.TeamType TeamType { set; get; }

    public DeathEventArgs() { }

    public DeathEventArgs(ZendaRa.StrategyGameKit.Character character, ZendaRa.StrategyGameKit.TeamType teamType)
    {
        this.Character = character;
        this.TeamType = teamType;
    }

    /// <summary>
    /// Leaves Character and Killer null, so only the team is known.
    /// </summary>
    public DeathEventArgs(ZendaRa.StrategyGameKit.TeamType teamType)
    {
        this.TeamType = teamType;

    }
}
