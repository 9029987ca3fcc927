/*
 * Exercises three fight features against a booted game: drops from killed opponents, the endless
 * stage mode and the tutorial guide. Each test boots its own fight, advances simulated time with
 * Game.Wait and then reads scene roots, the StrategyGameData profile and UI text. KillWithDrop and
 * Items work as a pair. KillWithDrop forces a drop by raising the drop chance to 1 and hitting a
 * fresh opponent. Items counts the gold items that are then live in the scene. Drop and character
 * config entries are changed in place before each action, so that every roll and level is fixed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using ZendaRa;
using ZendaRa.StrategyGameKit;

/// <summary>
/// Drops, the endless mode and the tutorial.
/// </summary>
public class DropEndlessGuideTests
{
    /// <summary>
    /// Counts scene roots that are active in the hierarchy and carry a GoldItem. Roots that compare
    /// equal to null are skipped.
    /// </summary>
    static int Items()
    {
        return Host.Roots.Count(r => r != null && r.activeInHierarchy && r.GetComponent<GoldItem>() != null);
    }

    /// <summary>
    /// Spawns NPC 10201 at x and waits 0.15 s, which is past the 0.1 s birth that FightTests allows
    /// for. It then sets DropPackChance to 1 and turns on the hurt box's guiding flag. Finally it
    /// hits the enemy in the body with the 300111 box owned by the player. The callers expect this
    /// hit to release the drop.
    /// </summary>
    static Character KillWithDrop(float x)
    {
        Character enemy = FightTests.Spawn("10201", TeamType.Opponent, x);
        Game.Wait(0.15f);
        enemy.DropPackChance = 1f;
        enemy.Skeleton.GetComponent<CharacterHurtBox>().isGuiding = true;
        DamageTests.Hit(enemy, DamageTests.Box("300111", FightSceneManager.Instance.Player), HurtPosition.Body);
        return enemy;
    }

    [Fact]
    public void DropsPickOneEntryShowUpToSevenItemsAndCreditLater()
    {
        FightTests.Fight();
        // Package 1's entries are tuned below; chances of exactly 1 or 0 make each roll certain.
        List<DropItem> items = StrategyGameData.Instance.dropPackageConfig.dropPackageDataDictionary["1"].dropItemList;
        // Records gold and diamond change events in the order they are posted.
        List<XJEventType> heard = FightTests.Listen(XJEventType.CHANGE_GOLD, XJEventType.CHANGE_DIAMOND);
        items[0].chance = 1f;
        KillWithDrop(10f);
        // Five gold items appear at once, but the credit waits for them: after 1.4 s the gold
        // still reads 1000, and by 1.6 s it reads 1005.
        Assert.Equal(5, Items());
        Game.Wait(1.4f);
        Assert.Equal(1000, StrategyGameData.Instance.profile.Gold);
        Game.Wait(0.2f);
        Assert.Equal(1005, StrategyGameData.Instance.profile.Gold);
        // The whole pack posts a single CHANGE_GOLD, not one per item, and the HUD text follows
        // the profile.
        Assert.Equal(new[] { XJEventType.CHANGE_GOLD }, heard);
        Assert.Equal("1005", Game.Find("UIRoot/FightView/endless/box_gold/Text").GetComponent<Text>().text);
        Game.Wait(0.2f);
        // By 1.8 s every item has left the scene.
        Assert.Equal(0, Items());

        // Rolls past every chance drop nothing.
        items[0].chance = 0f;
        items[1].chance = 0f;
        KillWithDrop(12f);
        // With no entry winning, no items appear and no further event is posted.
        Assert.Equal(0, Items());
        Game.Wait(2f);
        Assert.Single(heard);

        // A drop worth twelve shows seven and credits twelve.
        items[1].chance = 1f;
        items[1].currency = 12;
        KillWithDrop(14f);
        // Only items[1] can roll now. Twelve currency shows as seven items, yet the full 12 is
        // credited, so the diamonds go from the starting 50 to 62.
        Assert.Equal(7, Items());
        Game.Wait(2f);
        Assert.Equal(62, StrategyGameData.Instance.profile.Diamond);
        Assert.Equal("62", Game.Find("UIRoot/FightView/endless/box_diamond/Text").GetComponent<Text>().text);
        // DropPackManager keeps fight totals across kills: 5 gold from the first kill and 12
        // diamonds from the third.
        Assert.Equal(5, DropPackManager.Instance.GetTotalGold());
        Assert.Equal(12, DropPackManager.Instance.GetTotalDiamond());
    }

    [Fact]
    public void EndlessRunsRoundsOfNineStagesAndAlliesPastTheDeadLineComeBackOneLevelUp()
    {
        // Endless mode starts at round 0 with its init list taken from stage 9001 or 9002. The
        // newest opponent is that list's first entry.
        FightTests.Fight("1001", "Endless");
        CharacterLoader loader = CharacterLoader.Instance;
        Assert.Equal(0, loader.Endless_Round);
        Dictionary<string, StageData> stages = StrategyGameData.Instance.stageDataConfig.stageDataDictionary;
        Assert.Contains(loader.OpponentContainer_Init, new[] { stages["9001"].opponentunitList_Init, stages["9002"].opponentunitList_Init });
        Assert.Equal(loader.OpponentContainer_Init[0].opponentId, loader.OpponentTeamList.Last().NPCData.id);

        // Level 2 on the swordsman's config gives the ally 27 attack.
        CharacterData swordsman = StrategyGameData.Instance.characterDataConfig.characterDataDictionary["102"];
        swordsman.Level = 2;
        // The ally is spawned at x 28.2 and is dead within 0.2 s, off the player list. One second
        // later an opponent with NPC id 10203 is born at x 28.5, on the same y of -1.4, with the
        // same 27 attack.
        Character ally = FightTests.Spawn("102", TeamType.Player, 28.2f, -1.4f);
        Assert.Equal(27f, ally.AttackValue);
        Game.Wait(0.2f);
        Assert.True(ally.IsDead);
        Assert.DoesNotContain(ally, loader.PlayerTeamList);
        Game.Wait(1f);
        Character back = loader.OpponentTeamList.Last(c => c.NPCData != null && c.NPCData.id == "10203");
        Assert.Equal(28.5f, back.BornPosition.x, 3);
        Assert.Equal(-1.4f, back.BornPosition.y, 3);
        Assert.Equal(27f, back.AttackValue);

        // Level 9 takes the suffix 10.
        StrategyGameData.Instance.npcConfig.npcDataDictionary["10210"] = StrategyGameData.Instance.npcConfig.npcDataDictionary["10204"];
        // Id 10210 is aliased to the 10204 entry so that the lookup finds an entry; Assert.Same
        // then checks that the level-9 spawn used exactly that object.
        EnemyFactory.Instance.CreateEnemy(new BornConfig(new Vector3(28.5f, -1f, 0f)), swordsman, 9);
        Game.Wait(1.05f);
        Assert.Same(StrategyGameData.Instance.npcConfig.npcDataDictionary["10210"], loader.OpponentTeamList.Last().NPCData);

        // After the init list and two loops comes round 1: NPC ids one level up.
        Game.Wait(15f);
        // A further 15 s moves the mode to round 1, and the newest opponent's NPC id ends in 02.
        Assert.Equal(1, loader.Endless_Round);
        Assert.EndsWith("02", loader.OpponentTeamList.Last().NPCData.id);
    }

    [Fact]
    public void TutorialPausesGuidesAShotHighlightsTheSquadButtonAndIsSaved()
    {
        // Booting directly rather than through FightTests.Fight keeps the GuideManager, so the
        // tutorial runs.
        Game.Boot("FightScene", "1001", "Normal");
        Assert.NotNull(FightSceneManager.Instance.GetComponent<GuideManager>());
        CharacterLoader loader = CharacterLoader.Instance;
        Character player = FightSceneManager.Instance.Player;
        // The lowest lane, where the guided arc passes highest above the opponent's feet.
        Transform first = loader.OpponentTeamList[1].transform;
        first.position = new Vector3(first.position.x, loader.GROUND_Y_MIN, 0f);
        // Steps frame by frame, for at most 1800 frames, until the guide sets timeScale to 0; the
        // assert below fails if it never does.
        for (int i = 0; i < 1800 && Time.timeScale > 0; i++) Game.Wait(Program.FrameTime);
        Assert.Equal(0f, Time.timeScale);
        Character second = loader.OpponentTeamList[1];
        // The pause comes when the opponent is between 7.9 and 8 units from the player, and it
        // holds through a further second of waiting.
        Assert.InRange((second.transform.position - player.transform.position).magnitude, 7.9f, 8f);
        Game.Wait(1f);
        Assert.Equal(0f, Time.timeScale);

        // A tap on the screen resumes time and fires the guided shot.
        Game.Run("tap 960 300");
        Assert.Equal(1f, Time.timeScale);
        // The guided shot: max speed + 1, the guiding flag on until its arrow lands.
        Assert.Equal(21f, player.GetComponent<ArmController>().Speed);
        Assert.True(second.Skeleton.GetComponent<CharacterHurtBox>().isGuiding);
        // 0.15 s later the guide pauses again, shows the mask and raises squad button 0 to sorting
        // order 100 so it draws above the mask.
        Game.Wait(0.15f);
        Assert.Equal(0f, Time.timeScale);
        Transform button = Game.Find("UIRoot/FightView/box_combat/0");
        Assert.True(Game.Find("UIRoot/FightView/GuideMask").gameObject.activeSelf);
        Assert.Equal(100, button.GetComponent<Canvas>().sortingOrder);

        // A tap away from the highlighted button does not end the step; one on its point does.
        Game.Run("tap 960 540");
        Assert.Equal(0f, Time.timeScale);
        // The tap must land on the button's screen point, so its world position is projected
        // through the main camera.
        Vector3 screen = Camera.main.WorldToScreenPoint(button.position);
        Game.Run("tap " + (int)screen.x + " " + (int)screen.y);
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Game.Find("UIRoot/FightView/GuideMask").gameObject.activeSelf);
        Game.Wait(0.1f);
        // A frame after the step ends, the GuideManager is removed and GUIDE_IS_OVER is saved.
        Assert.Null(FightSceneManager.Instance.GetComponent<GuideManager>());
        Assert.True(PlayerPrefs.HasKey(KeyCenter.GUIDE_IS_OVER));
        // The arrow, held in the air by the pause, kills the paused opponent.
        Game.Wait(0.3f);
        Assert.Equal(0f, second.Blood);
        Assert.True(second.IsDead);
        // Rebooting with the same saves reads the key back, and no guide is added.
        Game.Boot("FightScene", "1001", "Normal", Game.Saves);
        Assert.Null(FightSceneManager.Instance.GetComponent<GuideManager>());
    }
}
