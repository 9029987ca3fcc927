using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using ZendaRa;

/// <summary>
/// Boots the game as the player does, each boot with saves of its own, and drives it frame by frame.
/// </summary>
public static class Game
{
    public static string Saves { get; private set; }

    /// <summary>
    /// A fresh boot; pass the saves of an earlier boot to read them back.
    /// </summary>
    public static void Boot(string scene = "HomeScene", string stage = null, string mode = null, string saves = null)
    {
        Saves = saves ?? Path.Combine(Path.GetTempPath(), "archery-tests", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(Saves);
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", Saves);
        Host.Reset();
        // The shared managers of the previous boot are dropped, as a new process would.
        foreach (Type type in new[] { typeof(Singleton<XJEventManager>), typeof(Singleton<ContextManager>), typeof(Singleton<UIManager>) })
        {
            type.GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        }
        Program.Boot(scene, stage, mode);
    }

    public static void Wait(float seconds)
    {
        Program.Wait(seconds);
    }

    public static string Run(string command)
    {
        return Program.Run(command.Split(' '));
    }

    public static Transform Find(string path)
    {
        return Program.Find(path);
    }

    public static bool Click(string path)
    {
        return Program.Click(path);
    }
}
