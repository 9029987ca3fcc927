/*
 * Tests the squad screen opened from the home menu's embattle button. UnlockArmy lists every hero,
 * CombatlineUp shows the chosen ones and FightCandidateList holds the saved choice. A click on a
 * hero in either row adds or removes it and saves at once. Closing restores the list the screen
 * opened with, while the confirm Button keeps the changes, and they survive a reboot.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using ZendaRa.StrategyGameKit;

/// <summary>
/// The squad screen.
/// </summary>
public class SquadTests
{
    const string View = "UIRoot/FightCharacterSelectView/bg/";

    static List<string> Saved()
    {
        return StrategyGameData.Instance.fightCandidateConfig.FightCandidateList;
    }

    static string[] Chosen()
    {
        // Chosen heroes are the active children of the lineup, read in child order.
        return Game.Find(View + "Image/CombatlineUp").Cast<Transform>().Where(t => t.gameObject.activeSelf).Select(t => t.name).ToArray();
    }

    static FightCharacterSelectItem Top(string id)
    {
        return Game.Find(View + "UnlockArmy/" + id).GetComponent<FightCharacterSelectItem>();
    }

    [Fact]
    public void SquadMovesHeroesBetweenRowsSavesEachChangeAndCloseRestores()
    {
        Game.Boot();
        Game.Click("UIRoot/HomeSceneMainMenuView/embattle");
        Assert.Equal(new[] { "101", "102", "103", "104", "105" }, Game.Find(View + "UnlockArmy").Cast<Transform>().Select(t => t.name));
        Assert.Equal(new[] { "101", "102" }, Chosen());
        Assert.Equal(FightCharacterSelectItem.FightCharacterSelectItemStatus.Selected, Top("101").Status);
        Assert.Equal(FightCharacterSelectItem.FightCharacterSelectItemStatus.UnSelected, Top("103").Status);
        Assert.True(Top("104").transform.Find("bg/lock").gameObject.activeSelf);

        // Choosing 103 appends it to both the lineup and the saved list.
        Assert.True(Game.Click(View + "UnlockArmy/103"));
        Assert.Equal(new[] { "101", "102", "103" }, Chosen());
        Assert.Equal(new[] { "101", "102", "103" }, Saved());
        // Clicking a hero in the lineup removes it and clears its selected mark in the top row;
        // clicking a selected hero in the top row removes it as well.
        Assert.True(Game.Click(View + "Image/CombatlineUp/101"));
        Assert.Equal(new[] { "102", "103" }, Saved());
        Assert.False(Top("101").transform.Find("bg/selected").gameObject.activeSelf);
        Assert.True(Game.Click(View + "UnlockArmy/102"));
        Assert.Equal(new[] { "103" }, Chosen());
        Assert.Equal(new[] { "103" }, Saved());
        // A locked hero cannot be chosen.
        Assert.True(Game.Click(View + "UnlockArmy/104"));
        Assert.Equal(new[] { "103" }, Saved());
        Assert.Equal(FightCharacterSelectItem.FightCharacterSelectItemStatus.Locked, Top("104").Status);

        // Closing drops every change made since the screen opened.
        Assert.True(Game.Click(View + "btn_close"));
        Assert.Equal(new[] { "101", "102" }, Saved());

        Game.Click("UIRoot/HomeSceneMainMenuView/embattle");
        Assert.Equal(new[] { "101", "102" }, Chosen());
        Game.Click(View + "UnlockArmy/103");
        // The confirm button keeps the added 103, and a reboot with the same saves reads it back.
        Assert.True(Game.Click(View + "Button"));
        Game.Boot(saves: Game.Saves);
        Assert.Equal(new[] { "101", "102", "103" }, Saved());
    }

    [Fact]
    public void SquadHoldsEightAndRefusesANinth()
    {
        Game.Boot();
        // Eight entries, with duplicates, are set straight into the saved list, and the screen
        // shows all eight.
        StrategyGameData.Instance.fightCandidateConfig.FightCandidateList = new List<string> { "101", "101", "101", "101", "102", "102", "102", "102" };
        Game.Click("UIRoot/HomeSceneMainMenuView/embattle");
        Assert.Equal(8, Chosen().Length);
        // A ninth hero is refused and stays UnSelected.
        Game.Click(View + "UnlockArmy/103");
        Assert.Equal(FightCharacterSelectItem.FightCharacterSelectItemStatus.UnSelected, Top("103").Status);
        Assert.DoesNotContain("103", Saved());
        // Clicking 101 removes one of its copies, which frees a slot, and 103 is then appended at
        // the end.
        Game.Click(View + "UnlockArmy/101");
        Game.Click(View + "UnlockArmy/103");
        Assert.Equal(new[] { "101", "101", "101", "102", "102", "102", "102", "103" }, Saved());
    }
}
