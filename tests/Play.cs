// Test helper: starts the game as the start (example/) does, against the server stand-in run in-process on a free
// port, with a fresh phone (its own PlayerPrefs folder) for each test.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using GameServerStub;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public sealed class Play : IDisposable
{
    public static readonly GameServer Server = StartServer();
    static Dictionary<FieldInfo, object> statics;

    static GameServer StartServer()
    {
        var l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        int port = ((IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        var s = new GameServer(port) { Log = _ => { } };
        s.Start();
        Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + port);
        return s;
    }

    /// <summary>A new phone: the world, the game's static fields and the stand-ins as at the first start.</summary>
    public Play(bool start = true)
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS_DIR", Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N")));
        Host.Reset();
        RestoreStatics();
        PlayerPrefs.Reload();
        UnityEngine.Random.InitState(12345);
        lock (UnityEngine.Debug.Lines) UnityEngine.Debug.Lines.Clear();
        Scenes.Register();
        if (!start) return;
        SceneManager.LoadScene(0);
        Host.Frame();
        Do("wait 6");
    }

    /// <summary>The game's static fields go back to their values before the first test.</summary>
    static void RestoreStatics()
    {
        var types = typeof(GameManager).Assembly.GetTypes().Where(t => !t.ContainsGenericParameters);
        var fields = types.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            .Where(f => !f.IsLiteral && !f.IsInitOnly);
        if (statics == null)
        {
            statics = fields.ToDictionary(f => f, f => Copy(f.GetValue(null)));
            return;
        }
        foreach (var p in statics) p.Key.SetValue(null, Copy(p.Value));
    }

    static object Copy(object v) => v != null && v.GetType().IsGenericType
        && (v.GetType().GetGenericTypeDefinition() == typeof(List<>) || v.GetType().GetGenericTypeDefinition() == typeof(Dictionary<,>))
        ? Activator.CreateInstance(v.GetType(), v) : v;

    public string Do(string command) => Commands.Run(command);
    public string Show() => Host.Show();
    public string Tap(string path)
    {
        Assert.True(Host.Tap(path), "no active " + path);
        Host.Frame();
        return Show();
    }
    public static string[] Lines()
    {
        lock (UnityEngine.Debug.Lines) return UnityEngine.Debug.Lines.ToArray();
    }
    public static bool Logged(string text) => Lines().Any(l => l.Contains(text));
    public static GamePlayerDataModel Data => GameDataManager.Get.GameDataModel;

    public void Dispose() => Assert.Empty(Host.Errors.Select(e => e.ToString()));
}
