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
    static readonly Dictionary<string, object> serverConfig = new Dictionary<string, object>(Server.Config);
    static readonly int serverMaxVerifies = Server.MaxVerifiesPerDay;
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
    public Play(bool start = true) : this(null, start) { }

    Play(string dir, bool start)
    {
        if (statics == null)
        {
            Environment.SetEnvironmentVariable("PLAYERPREFS_DIR", NewDir());
            RestoreStatics();
        }
        Environment.SetEnvironmentVariable("PLAYERPREFS_DIR", dir ?? NewDir());
        Host.Reset();
        RestoreStatics();
        PlayerPrefs.Reload();
        UnityEngine.Random.InitState(12345);
        lock (UnityEngine.Debug.Lines) UnityEngine.Debug.Lines.Clear();
        Scenes.Register();
        if (start) Start();
    }

    void Start()
    {
        SceneManager.LoadScene(0);
        Host.Frame();
        Do("wait 6");
    }

    /// <summary>A phone that played before: the first-open wipe done and these PlayerPrefs set, then started.</summary>
    public static Play Returning(Action prefs)
    {
        var play = new Play(start: false);
        PlayerPrefs.SetInt("IsOneOpen", 1);
        prefs();
        play.Start();
        return play;
    }

    static string NewDir() => Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));

    /// <summary>The same phone started again: its PlayerPrefs kept, the world new, the server as it is.</summary>
    public Play Restart()
    {
        AssertNoErrors();
        return new Play(Environment.GetEnvironmentVariable("PLAYERPREFS_DIR"), true);
    }

    /// <summary>The path of the level's spot i on screen.</summary>
    public static string Spot(int i) => "Game/FindDifferentCoreCtr/" + FindDifferentCoreCtr.Ins.transform.GetChild(0).name + "/area/spot" + i;

    /// <summary>Taps every difference of the level on screen, then waits for the settlement.</summary>
    public void WinLevel()
    {
        for (int i = 1; Host.FindPath(Spot(i)) != null; i++) Tap(Spot(i));
        Do("wait 2");
    }

    /// <summary>Agrees to the user agreement and signs in with WeChat.</summary>
    public void LogIn()
    {
        Tap("Canvas/UIRoot/Default/WXLoginPlane(Clone)/toggle");
        Tap("Canvas/UIRoot/Default/WXLoginPlane(Clone)/login_button");
        Do("wait 3");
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

    void AssertNoErrors() => Assert.Empty(Host.Errors.Select(e => e.ToString()));

    /// <summary>The game threw nothing; the server's settings go back for the next test.</summary>
    public void Dispose()
    {
        Server.Clock = () => DateTime.Now;
        Server.Config = new Dictionary<string, object>(serverConfig);
        Server.MaxVerifiesPerDay = serverMaxVerifies;
        AssertNoErrors();
    }
}
