using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using ZendaRa;
using ZendaRa.StrategyGameKit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Rules the jobs rest on that need no scene: events, the endless-stage pick, the animation names.
/// </summary>
public class RulesTests
{
    [Fact]
    public void EventsAddRemovePostAndPostAfterADelay()
    {
        Host.Reset();
        XJEventManager events = new XJEventManager();
        List<object> heard = new List<object>();
        EventHandler handler = (sender, args) => heard.Add(sender);
        events.AddListener(XJEventType.CHANGE_GOLD, handler);
        events.AddListener(XJEventType.CHANGE_GOLD, (sender, args) => heard.Add("second"));
        events.PostNotification(XJEventType.CHANGE_GOLD, "now", EventArgs.Empty);
        MonoBehaviour owner = new GameObject("owner").AddComponent<PoolObject>();
        events.PostNotificationDelay(XJEventType.CHANGE_GOLD, "later", EventArgs.Empty, owner, 0.5f);
        Host.Frame(0.25f);
        Assert.Equal(new object[] { "now", "second" }, heard);
        Host.Frame(0.3f);
        Assert.Equal(new object[] { "now", "second", "later", "second" }, heard);
        events.RemoveListener(XJEventType.CHANGE_GOLD, handler);
        events.PostNotification(XJEventType.CHANGE_GOLD, "gone", EventArgs.Empty);
        Assert.Equal(new object[] { "now", "second", "later", "second", "second" }, heard);
    }

    [Fact]
    public void RandomAEndlessStagePicksOnlyNineStages()
    {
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
        Assert.Equal("9001", config.stageDataDictionary["9001"].id);
    }

    [Fact]
    public void AnimationStatesReadAsTheirNames()
    {
        Assert.Equal("NONE", ZendaRa.StrategyGameKit.AnimationState.NONE.AsString());
        Assert.Equal("ATTACK1", ZendaRa.StrategyGameKit.AnimationState.ATTACK1.AsString());
        Assert.Throws<KeyNotFoundException>(() => ((ZendaRa.StrategyGameKit.AnimationState)99).AsString());
    }
}
