/*
 * Fight-scene tests, together with helpers that other test classes reuse. Fight boots a stage and
 * strips the tutorial guide. Spawn adds a unit by NPC or character id. Listen records the types of
 * posted events. Spawn resolves opponents through their NPC data to a character, while for player
 * units it treats the id as a character id and passes no NPC data. Listen registers on the
 * XJEventManager singleton, which Game.Boot drops, so its listeners last only until the next boot.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using ZendaRa;
using ZendaRa.StrategyGameKit;

/// <summary>
/// The fight start, its HUD and end, and the units' lives; shared fight set-ups.
/// </summary>
public class FightTests
{
    /// <summary>
    /// Boots stage 1001 (or another) without the tutorial, so time never pauses.
    /// </summary>
    public static void Fight(string stage = "1001", string mode = "Normal")
    {
        Game.Boot("FightScene", stage, mode);
        // Removing the guide keeps time running for tests that do not exercise the tutorial.
        GuideManager guide = FightSceneManager.Instance.GetComponent<GuideManager>();
        if (guide != null) UnityEngine.Object.Destroy(guide);
    }

    /// <summary>
    /// y defaults to -1.5, the player's own y. Unknown ids throw KeyNotFoundException from the
    /// dictionary indexers.
    /// </summary>
    public static Character Spawn(string npcId, TeamType team, float x, float y = -1.5f)
    {
        StrategyGameData data = StrategyGameData.Instance;
        NPCData npc = team == TeamType.Opponent ? data.npcConfig.npcDataDictionary[npcId] : null;
        string characterId = npc != null ? npc.characterId : npcId;
        return CharacterLoader.Instance.GenerateOneUnit(data.characterDataConfig.characterDataDictionary[characterId], team, new BornConfig(new Vector3(x, y, 0)), npc);
    }

    public static List<XJEventType> Listen(params XJEventType[] types)
    {
        List<XJEventType> heard = new List<XJEventType>();
        foreach (XJEventType type in types)
        {
            // Each lambda captures its own loop variable, so it records the type it was registered
            // for.
            Singleton<XJEventManager>.Instance.AddListener(type, (sender, args) => heard.Add(type));
        }
        return heard;
    }

    [Fact]
    public void FightStartsWithBasesArcherOpponentsAndHudAndEndsWhenABaseFalls()
    {
        Fight();
        CharacterLoader loader = CharacterLoader.Instance;
        // Index 0 of each team list holds that side's base.
        Assert.True(loader.PlayerTeamList[0].isBase);
        Assert.True(loader.OpponentTeamList[0].isBase);
        Assert.Equal(new Vector3(-5f, -1.5f, 0f), FightSceneManager.Instance.Player.transform.position);
        Assert.True(FightSceneManager.Instance.Player.isLeaderPlayer);
        // Both bases stand at y -1, so they draw at order 128, behind the units lower down.
        Assert.Equal(128, loader.PlayerTeamList[0].GetComponentInChildren<MeshRenderer>().sortingOrder);
        Assert.Equal(128, loader.OpponentTeamList[0].GetComponentInChildren<MeshRenderer>().sortingOrder);
        // Lanes from the global data: -2 and three steps of 0.6.
        Assert.Equal(-2f, loader.GROUND_Y_MIN, 3);
        Assert.Equal(-0.2f, loader.GROUND_Y_MAX, 3);
        // Init list of 1001: 10201 at once, 10101 two seconds later.
        Assert.Equal(new[] { "202", "102" }, loader.OpponentTeamList.Select(c => c.CharacterData.Id));
        Game.Wait(2.1f);
        Assert.Equal(new[] { "202", "102", "101" }, loader.OpponentTeamList.Select(c => c.CharacterData.Id));
        Assert.Equal("10101", loader.OpponentTeamList[2].NPCData.id);

        Assert.Equal("1000", Game.Find("UIRoot/FightView/endless/box_gold/Text").GetComponent<UnityEngine.UI.Text>().text);
        Assert.Equal("50", Game.Find("UIRoot/FightView/endless/box_diamond/Text").GetComponent<UnityEngine.UI.Text>().text);
        // Squad button 1 spawns a 102 ally, and no button 2 exists.
        Assert.True(Game.Click("UIRoot/FightView/box_combat/1"));
        Assert.Equal("102", loader.PlayerTeamList.Last().CharacterData.Id);
        Assert.Null(Game.Find("UIRoot/FightView/box_combat/2"));

        List<XJEventType> heard = Listen(XJEventType.GAME_WIN, XJEventType.GAME_FAIL);
        Character enemyBase = loader.OpponentTeamList[0];
        // Killing the enemy base ends the game with one GAME_WIN; a later player-base death posts
        // nothing more.
        enemyBase.SwitchToDeathMovement(false);
        Game.Wait(0.1f);
        Assert.True(FightSceneManager.Instance.GameEnd);
        Assert.Equal(new[] { XJEventType.GAME_WIN }, heard);
        loader.PlayerTeamList[0].SwitchToDeathMovement(false);
        Assert.Equal(new[] { XJEventType.GAME_WIN }, heard);

        // A fresh boot, where losing the player base posts GAME_FAIL instead.
        Fight();
        heard = Listen(XJEventType.GAME_WIN, XJEventType.GAME_FAIL);
        CharacterLoader.Instance.PlayerTeamList[0].SwitchToDeathMovement(false);
        Assert.Equal(new[] { XJEventType.GAME_FAIL }, heard);
    }

    [Fact]
    public void UnitsAdvanceAttackDieAndGoBackToThePool()
    {
        Fight();
        CharacterLoader loader = CharacterLoader.Instance;
        Character ally = Spawn("101", TeamType.Player, 0f);
        Character enemy = Spawn("10201", TeamType.Opponent, 9f);
        Game.Wait(1f);
        // Forward speeds 1.2 and 1.5, less the 0.1 s of birth.
        Assert.InRange(ally.transform.position.x, 0.9f, 1.2f);
        Assert.InRange(enemy.transform.position.x, 7.5f, 7.8f);
        List<XJEventType> heard = Listen(XJEventType.CHARACTER_DEAD);
        // With 5 of 120 blood left, the bar's bloodup scale drops to 5/120.
        enemy.Blood = 5;
        Transform bloodUp = enemy.transform.Find("Canvas/blooddown/bloodup");
        Assert.Equal(5f / 120f, bloodUp.localScale.x, 4);
        // Gives the allied archer up to 300 frames to finish the enemy off.
        for (int i = 0; i < 300 && !enemy.IsDead; i++) Game.Wait(Program.FrameTime);
        Assert.True(enemy.IsDead);
        // Shot down by the allied archer: CHARACTER_DEAD, off its team list, its bar empty.
        Assert.Equal(new[] { XJEventType.CHARACTER_DEAD }, heard);
        Assert.DoesNotContain(enemy, loader.OpponentTeamList);
        Assert.Equal(0f, bloodUp.localScale.x);
        // Four seconds after death the body is inactive, back in the pool. The next spawn of the
        // same NPC reuses that object, alive and with a full bar.
        Game.Wait(4f);
        Assert.False(enemy.gameObject.activeSelf);
        Character again = Spawn("10201", TeamType.Opponent, 6f);
        Assert.Same(enemy, again);
        Assert.False(again.IsDead);
        Assert.Equal(1f, bloodUp.localScale.x);
        // An opponent brought in without NPC data takes the stats of its hero.
        Character bare = CharacterLoader.Instance.GenerateOneUnit(StrategyGameData.Instance.characterDataConfig.characterDataDictionary["101"], TeamType.Opponent, new BornConfig(new Vector3(5f, -1.5f, 0f)));
        Assert.Equal(new[] { 12f, 2f, 80f, 80f }, new[] { bare.AttackValue, bare.DefenceValue, bare.MaxBlood, bare.Blood });
    }
}
