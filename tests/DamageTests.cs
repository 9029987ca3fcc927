/*
 * Exercises damage in a started fight. Box creates a box from its config and returns the last
 * active pooled root that carries a DamageBox. Hit calls a target's hurt box directly with a
 * chosen hurt position, without going through collisions. The tests cover the damage formula and
 * its rounding, head hits, guided kills, single-target choice, team and kind filters, pushes,
 * slows, super armour, Translate's clamps, scale and sorting, cooldowns, and the nearest-target
 * search. Most tests set GameEnd so units stand still while boxes, pushes and buffs keep running.
 * Several tests edit shared config entries in place.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using ZendaRa;
using ZendaRa.StrategyGameKit;

/// <summary>
/// Hits and damage, filters, knockback, buffs; and the unit rules they rest on.
/// </summary>
public class DamageTests
{
    /// <summary>
    /// The null first argument is passed through to CreateDamageBox as it stands.
    /// </summary>
    public static DamageBox Box(string id, Character owner)
    {
        DamageBox.CreateDamageBox(null, StrategyGameData.Instance.attackDataConfig.damageBoxDataDictionary[id], owner);
        DamageBox box = null;
        // The helper relies on the new box being the last matching root in Host.Roots, and returns
        // null if there is none.
        foreach (GameObject root in Host.Roots)
        {
            if (root != null && root.activeInHierarchy && root.GetComponent<DamageBox>() != null) box = root.GetComponent<DamageBox>();
        }
        return box;
    }

    public static void Hit(Character target, DamageBox box, HurtPosition position)
    {
        // The DamageInfo is built from the box, so its owner and data reach the hurt box exactly
        // as a real hit would deliver them.
        target.Skeleton.GetComponent<CharacterHurtBox>().Damage(new DamageInfo(box) { HurtPosition = position });
    }

    [Fact]
    public void DamageFollowsTheFormulaHeadDoublesForThePlayerAndGuidedHitsKill()
    {
        FightTests.Fight();
        Character player = FightSceneManager.Instance.Player;
        Character enemy = FightTests.Spawn("10201", TeamType.Opponent, 10f);
        Character ally = FightTests.Spawn("102", TeamType.Player, -6f);
        Game.Wait(0.2f);
        DamageBox arrowBox = Box("300111", player);
        // 20 × (1 − 4×0.1 ÷ (4×0.1 + 1)) + 0 = 14.29 → 14; the head doubles it for the player.
        Hit(enemy, arrowBox, HurtPosition.Body);
        // 120 − 14 = 106, then a head hit by the player takes 28, leaving 78.
        Assert.Equal(106f, enemy.Blood);
        Hit(enemy, arrowBox, HurtPosition.Head);
        Assert.Equal(78f, enemy.Blood);
        // An ally's head hit does not double: 18 → 12.86 → 13.
        DamageBox swordBox = Box("10211", ally);
        Hit(enemy, swordBox, HurtPosition.Head);
        // 78 − 13 = 65.
        Assert.Equal(65f, enemy.Blood);
        // Rounding sends halves to even: 5 × 0.5 = 2.5 → 2, 7 × 0.5 = 3.5 → 4.
        enemy.DefenceValue = 10;
        ally.AttackValue = 5;
        Hit(enemy, swordBox, HurtPosition.Body);
        Assert.Equal(63f, enemy.Blood);
        ally.AttackValue = 7;
        Hit(enemy, swordBox, HurtPosition.Body);
        Assert.Equal(59f, enemy.Blood);
        // The health bar's x scale is current blood over the maximum of 120.
        Assert.Equal(59f / 120f, enemy.transform.Find("Canvas/blooddown/bloodup").localScale.x, 4);

        List<XJEventType> heard = FightTests.Listen(XJEventType.CHARACTER_DEAD);
        // With the guiding flag set, a hit worth only 14 takes the remaining 59 blood, the flag is
        // cleared, and exactly one death event is raised.
        enemy.Skeleton.GetComponent<CharacterHurtBox>().isGuiding = true;
        Hit(enemy, arrowBox, HurtPosition.Body);
        Assert.Equal(0f, enemy.Blood);
        Assert.True(enemy.IsDead);
        Assert.False(enemy.Skeleton.GetComponent<CharacterHurtBox>().isGuiding);
        Assert.Equal(new[] { XJEventType.CHARACTER_DEAD }, heard);
    }

    [Fact]
    public void ASingleTargetBoxHitsTheNearestWhereItsOwnHurtBoxIsTouched()
    {
        FightTests.Fight();
        Character player = FightSceneManager.Instance.Player;
        // The farther one (the older pooled object, so hit first) is touched at the body; the
        // nearer one only at the head.
        Character near = FightTests.Spawn("10201", TeamType.Opponent, 2f, -2f);
        Character far = FightTests.Spawn("10201", TeamType.Opponent, 3f, -1.5f);
        // Units hold still so that only the placed box decides who is touched.
        FightSceneManager.Instance.GameEnd = true;
        Game.Wait(0.15f);
        // This edits the shared config entry so the thin box overlaps each enemy at a single hurt
        // area.
        StrategyGameData.Instance.attackDataConfig.damageBoxDataDictionary["300111"].boxSize = new Vector2(1.3f, 0.2f);
        Box("300111", player).transform.position = new Vector3(2.55f, 0.2f, 0f);
        Game.Wait(Program.FrameTime);
        Assert.Equal(120f, far.Blood);
        // Only the near enemy loses 28, the doubled head damage, although the far one's body was
        // touched first.
        Assert.Equal(120f - 28f, near.Blood);
    }

    [Fact]
    public void BoxesHitOnlyAllowedTeamsAndKindsKnockBackAndSlow()
    {
        FightTests.Fight();
        Character shield = FightTests.Spawn("103", TeamType.Player, 2f);
        Character friend = FightTests.Spawn("101", TeamType.Player, 3.2f);
        Character enemy = FightTests.Spawn("10201", TeamType.Opponent, 3.2f, -1.5f);
        // Units stand still once the fight is over; boxes, pushes and buffs still run.
        FightSceneManager.Instance.GameEnd = true;
        Game.Wait(0.15f);
        float enemyX = enemy.transform.position.x;
        // The shieldman's box (ground, sky and buildings of the other team) slows with buff 116111.
        DamageBoxData data = StrategyGameData.Instance.attackDataConfig.damageBoxDataDictionary["10311"];
        DamageBox.CreateDamageBox(null, data, shield);
        Game.Wait(Program.FrameTime);
        // A teammate inside the box is left unhurt.
        Assert.Equal(friend.MaxBlood, friend.Blood);
        Assert.True(enemy.Blood < enemy.MaxBlood);
        Assert.True(enemy.ContainsBuff(BuffType.SlowDown));
        Game.Wait(0.3f);
        // Pushed 0.3 away from the box, less the slow.
        Assert.Equal(enemyX + 0.3f * 0.7f, enemy.transform.position.x, 2);

        // A box for ground only passes over the dragon.
        data.attackTargetType = AttackTargetType.ToGround;
        data.attackCountType = AttackCountType.Multiple;
        enemy.transform.position = new Vector3(20f, -1.5f, 0f);
        Character dragon = FightTests.Spawn("10501", TeamType.Opponent, 3.2f, 0f);
        Game.Wait(0.15f);
        float dragonBlood = dragon.Blood;
        DamageBox.CreateDamageBox(null, data, shield);
        Game.Wait(Program.FrameTime);
        // The dragon is a sky unit, so a ground-only box leaves its blood unchanged.
        Assert.Equal(dragonBlood, dragon.Blood);
        data.attackTargetType = AttackTargetType.ToGround | AttackTargetType.ToSky | AttackTargetType.ToBuilding;
        DamageBox.CreateDamageBox(null, data, shield);
        Game.Wait(Program.FrameTime);
        Assert.True(dragon.Blood < dragonBlood);
        data.attackCountType = AttackCountType.Normal;

        // The slow cuts each step by 30 %; super armour cancels both the slow and the push.
        float x = enemy.transform.position.x;
        enemy.Translate(1f, 0f);
        // Under the slow a step of 1 covers 0.7.
        Assert.Equal(x + 0.7f, enemy.transform.position.x, 3);
        Buff_SuperArmor armour = enemy.gameObject.AddComponent<Buff_SuperArmor>();
        armour.Init(new BuffData { buffType = BuffType.SuperArmor, duration = 10f }, enemy, enemy);
        enemy.Translate(-1f, 0f);
        // With armour the step of −1 is taken in full: x + 0.7 − 1 = x − 0.3.
        Assert.Equal(x - 0.3f, enemy.transform.position.x, 3);
        enemy.transform.position = new Vector3(3.2f, -1.5f, 0f);
        friend.transform.position = new Vector3(-6f, -1.5f, 0f);
        // Positions are reset so the box touches the enemy again, with the friend moved away from
        // it.
        shield.transform.position = new Vector3(2f, -1.5f, 0f);
        DamageBox.CreateDamageBox(null, data, shield);
        Game.Wait(0.3f);
        // Super armour keeps the enemy at 3.2, with no push.
        Assert.Equal(3.2f, enemy.transform.position.x, 2);
    }

    [Fact]
    public void TranslateClampsToLanesAndWorldAndScalesAndSortsByHeight()
    {
        FightTests.Fight();
        CharacterLoader loader = CharacterLoader.Instance;
        Character ground = FightTests.Spawn("102", TeamType.Player, 0f, -2f);
        Character sky = FightTests.Spawn("105", TeamType.Player, 0f, 0f);
        FightSceneManager.Instance.GameEnd = true;
        ground.Translate(0f, 5f);
        Assert.Equal(loader.GROUND_Y_MAX, ground.transform.position.y, 4);
        ground.Translate(0f, -5f);
        Assert.Equal(loader.GROUND_Y_MIN, ground.transform.position.y, 4);
        ground.Translate(-50f, 0f);
        Assert.Equal(-7.1f, ground.transform.position.x, 4);
        ground.Translate(80f, 0f);
        // The world bounds along x are −7.1 and 30.1.
        Assert.Equal(30.1f, ground.transform.position.x, 4);
        sky.Translate(0f, 9f);
        Assert.Equal(loader.SKY_Y_MAX, sky.transform.position.y, 4);
        sky.Translate(0f, -9f);
        Assert.Equal(loader.SKY_Y_MIN, sky.transform.position.y, 4);

        // Scale 1 at the lane bottom, 1 − (1 − 0.8) at the top; order 128 per unit of height.
        ground.Translate(0f, -1f);
        // The unit is already at the lane bottom, so the step down leaves it there at scale 1 and
        // sort order 256.
        Transform model = ground.transform.GetChild(0);
        Assert.Equal(1f, model.localScale.y, 4);
        Assert.Equal(256, ground.MeshRenderer.sortingOrder);
        ground.Translate(0f, 1.8f);
        Assert.Equal(0.8f, model.localScale.y, 3);
        // Rising 1.8 takes 1.8 × 128 = 230.4 off 256, leaving 25.6, stored as 25; the scale
        // reaches its top value of 0.8.
        Assert.Equal(25, ground.MeshRenderer.sortingOrder);
        ground.Translate(0f, -0.9f);
        // Halfway back down the scale is 0.9, so it changes linearly with height.
        Assert.Equal(0.9f, model.localScale.y, 3);
        // Sky units above 0 count down from 1024.
        sky.transform.position = new Vector3(0f, 1f, 0f);
        sky.ChangeSortingOrder();
        // 1024 − 1 × 128 = 896.
        Assert.Equal(896, sky.MeshRenderer.sortingOrder);

        // A push covers its distance in its time, then stops; both directions.
        ground.transform.position = new Vector3(0f, -1.5f, 0f);
        ground.PushCharacter(1f, 0.5f, Direction.Right);
        Game.Wait(0.25f);
        float halfway = ground.transform.position.x;
        Game.Wait(0.5f);
        // A push of 1 over 0.5 seconds is about halfway after 0.25 seconds and stays at 1 once its
        // time is over.
        Assert.InRange(halfway, 0.4f, 0.6f);
        Assert.Equal(1f, ground.transform.position.x, 1);
        ground.PushCharacter(2f, 0.5f, Direction.Left);
        Game.Wait(0.7f);
        // From x = 1, a push of 2 to the left ends at −1.
        Assert.Equal(-1f, ground.transform.position.x, 1);
    }

    [Fact]
    public void RunCdCountsDownOtherAttacksOnlyAndNearestPicksByKindAndTeam()
    {
        FightTests.Fight();
        Character archer = FightTests.Spawn("101", TeamType.Player, 0f);
        FightSceneManager.Instance.GameEnd = true;
        Game.Wait(0.15f);
        RuntimeAttackData attack = archer.Attacks.attacksDataList[0];
        attack.currentCD = 1f;
        // The one-frame wait makes the time step that RunCD subtracts a single frame.
        Game.Wait(Program.FrameTime);
        // Passing an attack excludes that attack from the countdown.
        archer.RunCD(attack.attackData);
        Assert.Equal(1f, attack.currentCD);
        archer.RunCD();
        Assert.Equal(1f - Program.FrameTime, attack.currentCD, 4);
        attack.currentCD = -0.5f;
        archer.RunCD();
        // A cooldown that is already negative is left as it is.
        Assert.Equal(-0.5f, attack.currentCD);

        CharacterLoader loader = CharacterLoader.Instance;
        Character enemyBase = loader.OpponentTeamList[0];
        // Only the base and the two units spawned below stay in the opponent list.
        foreach (Character c in loader.OpponentTeamList.ToArray()) if (!c.isBase) { loader.OpponentTeamList.Remove(c); c.gameObject.SetActive(false); }
        Character farGround = FightTests.Spawn("10201", TeamType.Opponent, 9f);
        Character nearSky = FightTests.Spawn("10501", TeamType.Opponent, 4f, 0.5f);
        float distance;
        Direction direction;
        // With both kinds allowed, the sky unit at x 4 is nearer than the ground unit at x 9.
        Assert.Same(nearSky, loader.GetNesrestCharacter(archer, false, AttackTargetType.ToGround | AttackTargetType.ToSky, out distance, out direction));
        Assert.Equal(Direction.Right, direction);
        Assert.Same(farGround, loader.GetNesrestCharacter(archer, false, AttackTargetType.ToGround, out distance, out direction));
        Assert.Equal(9f, distance, 3);
        // Nothing of the kind: the base, first of the list, is the target of last resort.
        Assert.Same(enemyBase, loader.GetNesrestCharacter(archer, false, AttackTargetType.ToBuilding, out distance, out direction));
        // Opponents look among the player team; with teammates both teams count, by x only.
        Assert.Same(archer, loader.GetNesrestCharacter(farGround, false, AttackTargetType.ToGround, out distance, out direction));
        Assert.Equal(Direction.Left, direction);
        Assert.Same(nearSky, loader.GetNesrestCharacter(farGround, true, AttackTargetType.ToSky, out distance, out direction));
        // 9 − 4 = 5; the sky unit's 0.5 height does not add to the distance.
        Assert.Equal(5f, distance, 3);
    }
}
