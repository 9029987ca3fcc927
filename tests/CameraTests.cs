/*
 * Starts a fight and checks how CameraMove places the main camera in each mode, together with the
 * background that scales with the camera size. Following keeps the camera 1.5 units ahead of the
 * player. SetOrthSize clamps the requested size. The shake and zoom settings come from the asset's
 * configs, and each mode hands back to point following when it ends. Because the camera eases,
 * every phase waits before asserting. The endless fight follows the archer with an area mode
 * instead.
 */
using System;
using UnityEngine;
using Xunit;
using ZendaRa;
using ZendaRa.StrategyGameKit;

/// <summary>
/// The fight camera and the background that scales with it.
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
        // After a second of easing the camera sits 1.5 units to the right of the player, at height
        // 0.5 and size 5.
        Assert.Equal(player.position.x + 1.5f, camera.transform.position.x, 1);
        Assert.Equal(0.5f, camera.transform.position.y, 2);
        Assert.Equal(5f, camera.orthographicSize, 2);
        Assert.Equal(1f, background.localScale.x, 2);
        Game.Run("hold C 1");
        Game.Wait(1f);
        Assert.Equal(player.position.x + 1.5f, camera.transform.position.x, 1);
        // The background keeps its x centred under the camera as the camera follows the player.
        Assert.Equal(camera.transform.position.x, background.position.x, 1);

        // Size 0.5 of the widest is clamped up to the narrowest; 0.9 gives 6.3 and a background 1.65.
        move.SetOrthSize(0.5f);
        Game.Wait(1f);
        Assert.Equal(5f, camera.orthographicSize, 2);
        move.SetOrthSize(0.9f);
        Game.Wait(1f);
        Assert.Equal(6.3f, camera.orthographicSize, 2);
        Assert.Equal(1.65f, background.localScale.x, 2);

        // The asset's shakes move the camera for their time, the big one further, then it follows again.
        float small = Shake(move, move.SetCameraSmallShake, move.smallCameraShakeConfig.shakeTime);
        // Both durations come from the asset configs rather than fixed times, and the helper
        // asserts Shake mode for all of that time.
        float big = Shake(move, move.setCameraBigShake, move.bigCameraShakeConfig.shakeTime);
        Assert.True(small > 0f);
        Assert.True(big > small);
        Game.Wait(1f);
        Assert.Equal(player.position.x + 1.5f, camera.transform.position.x, 1);

        // The asset's zoom: eases to the span of two fighters 8 apart and slows time, then follows again.
        ZoomConfig zoom = move.zoomConfig;
        Vector3 from = player.position;
        move.SetSceneZoom(from, from + new Vector3(8f, 0f, 0f));
        move.SetCameraMode(CameraMode.Zoom, player);
        Game.Wait(1f);
        // Half the height needed to show both fighters plus sideLength on either side, converted
        // through the screen aspect; for example, sideLength 1 on a 1920×1080 screen gives (2 + 8)
        // × 1080 / 1920 × 0.5 = 2.8125.
        float size = (2f * zoom.sideLength + 8f) * Screen.height / Screen.width * 0.5f;
        Assert.Equal(size, camera.orthographicSize, 1);
        // The camera centres midway between the two points, 4 units beyond the first.
        Assert.Equal(from.x + 4f, camera.transform.position.x, 1);
        Assert.Equal(zoom.timeScale, Time.timeScale, 1);
        // Polls one frame at a time for up to 600 frames and stops as soon as the zoom hands
        // control back.
        for (int i = 0; i < 600 && move.CameraMode == CameraMode.Zoom; i++) Game.Wait(Program.FrameTime);
        Assert.Equal(CameraMode.FollowTarget_Point, move.CameraMode);
        Assert.Equal(1f, Time.timeScale);
        Game.Run("hold C 1");
        Game.Wait(1f);
        Assert.Equal(player.position.x + 1.5f, camera.transform.position.x, 1);
    }

    /// <summary>
    /// Starts a shake and returns how far the camera travelled while it lasted.
    /// </summary>
    static float Shake(CameraMove move, Action start, float time)
    {
        // The shake begins before the start position is sampled, so the first frame's movement
        // counts too.
        start();
        float path = 0f;
        Vector3 last = Camera.main.transform.position;
        // Runs one frame fewer than the shake's length in frames, so every step stays inside the
        // shake and can assert its mode.
        for (int i = 0; i < (int)(time * 60f) - 1; i++)
        {
            Game.Wait(Program.FrameTime);
            Assert.Equal(CameraMode.Shake, move.CameraMode);
            // Distances are summed along the path rather than measured from start to end, so a
            // shake that returns to where it began still counts.
            path += (Camera.main.transform.position - last).magnitude;
            last = Camera.main.transform.position;
        }
        // The extra 0.05 seconds carries past the shake's end, after which point following must be
        // back.
        Game.Wait(0.05f);
        Assert.Equal(CameraMode.FollowTarget_Point, move.CameraMode);
        return path;
    }

    [Fact]
    public void EndlessCameraFollowsTheArcherInsideItsArea()
    {
        FightTests.Fight("1001", "Endless");
        Camera camera = Camera.main;
        Assert.Equal(CameraMode.FollowTarget_Area, CameraMove.Instance.CameraMode);
        // The endless camera starts where its area places it; at an aspect of 16:9 this is 3.75 ×
        // 1.778 − 6.5 ≈ 0.17.
        Assert.Equal(3.75f * camera.aspect - 6.5f, camera.transform.position.x, 1);
        float start = camera.transform.position.x;
        Game.Run("hold C 6");
        Game.Wait(1f);
        Assert.True(camera.transform.position.x > start + 3f);
        Vector3 screen = camera.WorldToScreenPoint(FightSceneManager.Instance.Player.transform.position);
        // After the walk the archer stays between 30 % and 75 % of the screen width, inside the
        // follow area.
        Assert.InRange(screen.x, camera.pixelWidth * 0.3f, camera.pixelWidth * 0.75f);
    }
}
