using System;
using UnityEngine;
using Xunit;
using ZendaRa;
using ZendaRa.StrategyGameKit;

/// <summary>
/// Job 16: the fight camera and the background that scales with it.
/// </summary>
public class CameraTests
{
    [Fact]
    public void CameraFollowsShakesZoomsAndTheBackgroundScales()
    {
        FightTests.Fight();
        CameraMove move = CameraMove.Instance;
        Camera camera = Camera.main;
        Transform player = FightSceneManager.Instance.Player.transform;
        Transform background = BackGroundManager.Instance.transform;
        Assert.Equal(CameraMode.FollowTarget_Point, move.CameraMode);
        Game.Wait(1f);
        Assert.Equal(player.position.x + 1.5f, camera.transform.position.x, 1);
        Assert.Equal(0.5f, camera.transform.position.y, 2);
        Assert.Equal(5f, camera.orthographicSize, 2);
        Assert.Equal(1f, background.localScale.x, 2);
        Game.Run("hold C 1");
        Game.Wait(1f);
        Assert.Equal(player.position.x + 1.5f, camera.transform.position.x, 1);
        Assert.Equal(camera.transform.position.x, background.position.x, 1);

        // Size 0.5 of the widest is clamped up to the narrowest; 0.9 gives 6.3 and a background 1.65.
        move.SetOrthSize(0.5f);
        Game.Wait(1f);
        Assert.Equal(5f, camera.orthographicSize, 2);
        move.SetOrthSize(0.9f);
        Game.Wait(1f);
        Assert.Equal(6.3f, camera.orthographicSize, 2);
        Assert.Equal(1.65f, background.localScale.x, 2);

        move.smallCameraShakeConfig = new CameraShakeConfig { shakeAmount = 0.2f, decreaseFactor = 1f, shakeTime = 0.5f };
        move.SetCameraSmallShake();
        Vector3 before = camera.transform.position;
        Game.Wait(0.1f);
        Assert.Equal(CameraMode.Shake, move.CameraMode);
        Assert.NotEqual(before, camera.transform.position);
        Game.Wait(0.5f);
        Assert.Equal(CameraMode.FollowTarget_Point, move.CameraMode);

        // Fighters 8 apart with 2 on each side: 12 wide, centred between them, time slowed.
        move.zoomConfig = new ZoomConfig { sideLength = 2f, orthogMin = 3f, orthogMax = 8f, positionMin = 0f, positionMax = 1f, zoomSpeed = 1f, timeScale = 0.5f, zoomTime = 0.5f };
        move.SetCameraMode(CameraMode.Zoom, player);
        move.SetSceneZoom(new Vector3(0f, -1.5f, 0f), new Vector3(8f, -1.5f, 0f));
        Game.Wait(1f / 60f);
        float size = 12f * Screen.height / Screen.width * 0.5f;
        Assert.Equal(size, camera.orthographicSize, 3);
        Assert.Equal(4f, camera.transform.position.x, 3);
        Assert.Equal((size - 3f) / 8f, camera.transform.position.y, 3);
        Assert.Equal(0.5f, Time.timeScale);
        Game.Wait(1.1f);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(CameraMode.FollowTarget_Point, move.CameraMode);
    }

    [Fact]
    public void EndlessCameraFollowsTheArcherInsideItsArea()
    {
        FightTests.Fight("1001", "Endless");
        Camera camera = Camera.main;
        Assert.Equal(CameraMode.FollowTarget_Area, CameraMove.Instance.CameraMode);
        Assert.Equal(3.75f * camera.aspect - 6.5f, camera.transform.position.x, 1);
        float start = camera.transform.position.x;
        Game.Run("hold C 6");
        Game.Wait(1f);
        Assert.True(camera.transform.position.x > start + 3f);
        Vector3 screen = camera.WorldToScreenPoint(FightSceneManager.Instance.Player.transform.position);
        Assert.InRange(screen.x, camera.pixelWidth * 0.3f, camera.pixelWidth * 0.75f);
    }
}
