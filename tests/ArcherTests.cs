using System;
using System.Linq;
using Spine.Unity;
using UnityEngine;
using Xunit;
using ZendaRa;
using ZendaRa.StrategyGameKit;

/// <summary>
/// The archer moves on Z/C, draws, shoots at the tapped angle and its arrows fly.
/// </summary>
public class ArcherTests
{
    static Projectile[] Arrows(Character owner)
    {
        return Host.Roots.Where(r => r != null && r.activeInHierarchy).Select(r => r.GetComponent<Projectile>())
            .Where(p => p != null && p.Character == owner).ToArray();
    }

    [Fact]
    public void ArcherMovesDrawsAndShootsAtTheTappedAngle()
    {
        FightTests.Fight();
        Character player = FightSceneManager.Instance.Player;
        ArmController arm = player.GetComponent<ArmController>();
        PlayerController controller = player.GetComponent<PlayerController>();
        Game.Run("hold C 1");
        // Forward speed 2 (global 100), back speed 1.5 (global 101).
        Assert.Equal(-3f, player.transform.position.x, 1);
        Game.Run("hold Z 1");
        Assert.Equal(-4.5f, player.transform.position.x, 1);
        Game.Run("hold Z 5");
        Assert.Equal(-7.1f, player.transform.position.x, 3);

        Game.Wait(2f);
        Assert.True(controller.StartSavePower);
        Assert.Equal(1f, controller.CurrentSaveProgress);
        Vector3 target = Camera.main.ScreenToWorldPoint(new Vector3(1500, 600, 0));
        Vector3 aim = target - arm.armUnitList[0].arm.position;
        float angle = (float)(Math.Atan2(aim.y, aim.x) * 180 / Math.PI);
        Game.Run("tap 1500 600");
        Assert.Equal(angle, arm.Degree, 1);
        Assert.Equal(20f, arm.Speed, 3);
        Assert.False(arm.AllowShoot);
        // Taps before the next draw shoot nothing; taps in the bottom band never shoot.
        Game.Run("tap 1500 600");
        Projectile arrow = Assert.Single(Arrows(player));
        Vector3 start = arrow.transform.position;
        Game.Wait(0.3f);
        Assert.True(arrow.transform.position.x > start.x + 3f);
        for (int i = 0; i < 120 && !arm.AllowShoot; i++) Game.Wait(Program.FrameTime);
        Assert.True(arm.AllowShoot);
        Game.Run("tap 1500 100");
        Assert.True(arm.AllowShoot);
        // A quick shot after the draw: speed = min + charge × (max − min), charge the cube of the time.
        Game.Wait(0.5f);
        float charge = controller.CurrentSaveProgress;
        Assert.InRange(charge, 0.05f, 0.3f);
        Game.Run("tap 1000 800");
        Assert.InRange(arm.Speed, 10f + charge * 10f, 10f + (float)Math.Pow(Math.Pow(charge, 1.0 / 3) + 0.05, 3) * 10f);
    }

    static Vector3 Point(string button)
    {
        return Camera.main.WorldToScreenPoint(Game.Find("UIRoot/FightView/" + button).position);
    }

    static string Tap(string button, float seconds)
    {
        Vector3 point = Point(button);
        return "tap " + (int)point.x + " " + (int)point.y + " " + seconds;
    }

    [Fact]
    public void MoveButtonsWalkTheArcherFireNoArrowAndStayOnScreen()
    {
        FightTests.Fight();
        Character player = FightSceneManager.Instance.Player;
        SkeletonAnimation legs = player.transform.Find("Leg").GetComponent<SkeletonAnimation>();
        Vector3 right = Point("right");
        Vector3 squad = Point("box_combat/0");
        // A step each frame the button is held (61 frames), at the forward and back speeds.
        Game.Run(Tap("right", 1f));
        Assert.Equal(-5f + 61 * 2f / 60f, player.transform.position.x, 2);
        Assert.Equal("IDLE", legs.AnimationName);
        Game.Run(Tap("left", 1f));
        Assert.Equal(-5f + 61 * 0.5f / 60f, player.transform.position.x, 2);
        Assert.Empty(Arrows(player));

        Input.SetMousePosition(right);
        Input.SetMouseButton(0, true);
        Game.Wait(5f);
        Assert.Equal("MOBILE", legs.AnimationName);
        Input.SetMouseButton(0, false);
        Game.Wait(1f);
        // After the walk the HUD holds its screen points, and the buttons still move the archer.
        Assert.Equal(right.x, Point("right").x, 1);
        Assert.Equal(squad.x, Point("box_combat/0").x, 1);
        float x = player.transform.position.x;
        Game.Run(Tap("left", 1f));
        Assert.Equal(x - 61 * 1.5f / 60f, player.transform.position.x, 2);
    }
}
