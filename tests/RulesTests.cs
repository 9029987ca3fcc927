/*
 * Rule tests that need no scene: event listeners and delayed posts, the endless stage pick,
 * animation state names, projectile aim maths, CharacterData.Clone and raycast flag containment.
 * The assembly attribute turns off xUnit's parallel runs for every test class, because the tests
 * share Host, static singletons and PlayerPrefs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using ZendaRa;
using ZendaRa.StrategyGameKit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Rules that need no scene: events, the endless-stage pick, the animation names.
/// </summary>
public class RulesTests
{
    [Fact]
    public void EventsAddRemovePostAndPostAfterADelay()
    {
        // Resets the host so that Host.Frame below advances only this test's objects.
        Host.Reset();
        XJEventManager events = new XJEventManager();
        List<object> heard = new List<object>();
        EventHandler handler = (sender, args) => heard.Add(sender);
        EventHandler second = (sender, args) => heard.Add("second");
        events.AddListener(XJEventType.CHANGE_GOLD, handler);
        events.AddListener(XJEventType.CHANGE_GOLD, second);
        events.PostNotification(XJEventType.CHANGE_GOLD, "now", EventArgs.Empty);
        // The delayed post needs a MonoBehaviour owner; a PoolObject on a new GameObject serves as
        // one.
        MonoBehaviour owner = new GameObject("owner").AddComponent<PoolObject>();
        events.PostNotificationDelay(XJEventType.CHANGE_GOLD, "later", EventArgs.Empty, owner, 0.5f);
        // At 0.25 s the 0.5 s delay has not elapsed, so only the immediate post has been heard. By
        // 0.55 s it has, and it reaches both listeners in the order they were added.
        Host.Frame(0.25f);
        Assert.Equal(new object[] { "now", "second" }, heard);
        Host.Frame(0.3f);
        Assert.Equal(new object[] { "now", "second", "later", "second" }, heard);
        // Removing one handler leaves the other still receiving posts.
        events.RemoveListener(XJEventType.CHANGE_GOLD, handler);
        events.PostNotification(XJEventType.CHANGE_GOLD, "gone", EventArgs.Empty);
        Assert.Equal(new object[] { "now", "second", "later", "second", "second" }, heard);
        // With the last listener gone a post finds no listener and is dropped.
        events.RemoveListener(XJEventType.CHANGE_GOLD, second);
        events.PostNotification(XJEventType.CHANGE_GOLD, "none", EventArgs.Empty);
        Assert.Equal(5, heard.Count);
    }

    [Fact]
    public void RandomAEndlessStagePicksOnlyNineStages()
    {
        // Two of the four ids start with 9, and 50 picks must each land on one of them.
        StageDataConfig config = new StageDataConfig();
        config.stageDataList = new List<StageData>
        {
            new StageData { id = "1001" }, new StageData { id = "9001" }, new StageData { id = "2001" }, new StageData { id = "9002" }
        };
        config.Init();
        for (int i = 0; i < 50; i++)
        {
            Assert.StartsWith("9", config.RandomAEndlessStage());
        }
        // Init indexes the list by id.
        Assert.Equal("9001", config.stageDataDictionary["9001"].id);
    }

    [Fact]
    public void AnimationStatesReadAsTheirNames()
    {
        Assert.Equal("NONE", ZendaRa.StrategyGameKit.AnimationState.NONE.AsString());
        Assert.Equal("ATTACK1", ZendaRa.StrategyGameKit.AnimationState.ATTACK1.AsString());
        // An undefined value throws KeyNotFoundException instead of yielding its number.
        Assert.Throws<KeyNotFoundException>(() => ((ZendaRa.StrategyGameKit.AnimationState)99).AsString());
    }

    [Fact]
    public void ChangeSpeedAndDegreeAimsAParabolaThroughTheEndPoint()
    {
        Vector3 start = new Vector3(-5, 1, 0);
        // One target lies to the right and below, the other to the left. The velocity is rebuilt
        // from speed and degree and then timed over the horizontal distance. The y reached under
        // Physics2D gravity must match end.y to 3 decimals.
        foreach (Vector3 end in new[] { new Vector3(7, -1, 0), new Vector3(-12, 0, 0) })
        {
            ProjectileData data = new ProjectileData();
            data.ChangeSpeedAndDegree(start, end);
            float radians = data.degree * Mathf.PI / 180f;
            float vx = Math.Sign(end.x - start.x) * Mathf.Abs(data.speed * Mathf.Cos(radians));
            float vy = Mathf.Abs(data.speed * Mathf.Sin(radians));
            float t = (end.x - start.x) / vx;
            Assert.Equal(end.y, start.y + vy * t + Physics2D.gravity.y * t * t / 2, 3);
        }
        ProjectileData right = new ProjectileData();
        right.ChangeSpeedAndDegree(start, new Vector3(7, 1, 0));
        // For a target on the same height 12 units to the right, the aim is 18 degrees.
        Assert.Equal(18, right.degree, 3);
    }

    [Fact]
    public void ChangeDegreeAndRotationGivesAFullCircleDegree()
    {
        ProjectileData data = new ProjectileData();
        // Degrees run around the full circle, so (1, -1) gives 315 rather than -45.
        data.ChangeDegreeAndRotation(Vector3.zero, new Vector3(1, 1, 0));
        Assert.Equal(45, data.degree, 3);
        data.ChangeDegreeAndRotation(Vector3.zero, new Vector3(1, -1, 0));
        Assert.Equal(315, data.degree, 3);
    }

    [Fact]
    public void CloneCopiesUnderItsOwnKeyAndSharesGrowList()
    {
        CharacterData hero = new CharacterData { Id = "7", name = "Hero", attack = 12, growList = new List<CharacterGrowData>() };
        // Clone appends (Clone) to the id and name and copies the stats, but growList remains the
        // same list object.
        CharacterData copy = hero.Clone();
        Assert.Equal("7(Clone)", copy.Id);
        Assert.Equal("Hero(Clone)", copy.name);
        Assert.Equal(12, copy.attack);
        Assert.Same(hero.growList, copy.growList);
    }

    [Fact]
    public void RaycastTypeContainsEveryFlag()
    {
        // Contains tests whether a flag set includes another: SIDES includes SIDE_LEFT but not the
        // reverse, and NONE is included in any set.
        Assert.True(MyRaycastType.SIDES.Contains(MyRaycastType.SIDE_LEFT));
        Assert.False(MyRaycastType.SIDE_LEFT.Contains(MyRaycastType.SIDES));
        Assert.True(MyRaycastType.FOOT.Contains(MyRaycastType.NONE));
    }
}
