// The shared scene helper: boots the game as it joins itself (a "GlobalWork" object, StartScene loaded), makes
// the objects a scene would hold, sets the phone's state for the native plugin stand-ins, and runs the server
// stand-in on a free loopback port.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

public static class Scene
{
    [DllImport("libc")] static extern int setenv(string name, string value, int overwrite);
    [DllImport("libc")] static extern int unsetenv(string name);

    static readonly string log = Path.Combine(Path.GetTempPath(), "ccz-" + Environment.ProcessId + ".log");
    public static readonly int Port = FreePort();
    public static readonly GameServer Server = StartServer();
    public const string Pin = "7070";

    static int FreePort()
    {
        var l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        int port = ((IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        return port;
    }

    static GameServer StartServer()
    {
        var s = new GameServer(Port, Pin, "4242", "tester");
        s.Start();
        Twitter.API.BaseURL = "http://127.0.0.1:" + Port;
        return s;
    }

    /// <summary>The phone's state for the native stand-ins (null clears it).</summary>
    public static void Env(string name, string value)
    {
        if (value == null) unsetenv(name); else setenv(name, value, 1);
    }

    /// <summary>Lines the native stand-ins printed since the boot.</summary>
    public static string[] Printed() => File.Exists(log) ? File.ReadAllLines(log) : new string[0];

    /// <summary>A fresh engine and phone, then the boot object's first frame: GlobalWork started, StartScene loaded.</summary>
    public static GlobalWork Boot(Action<GlobalWork> before = null)
    {
        EngineHost.Reset();
        PlayerPrefs.DeleteAll();
        foreach (var name in new[] { "CCZ_OFFLINE", "CCZ_CONFIRM", "CCZ_OS_VER", "CCZ_BUMP_PEERS", "TWITTER_PIN" }) Env(name, null);
        Env("CCZ_LOG", log);
        File.WriteAllText(log, "");
        Facebook.User = null;
        GetStatus.runnable = applyApp.runnable = false;
        bumpControl.connectCount = 0;
        PlistMain.PlayListStart = 0;
        resultMain.reslutFirst = false;
        TwitterControl.returnScene = string.Empty;
        var gw = EngineHost.Make("GlobalWork").AddComponent<GlobalWork>();
        before?.Invoke(gw);
        EngineHost.Step();
        gw.HOST = "127.0.0.1:" + Port;
        return gw;
    }

    public static T Add<T>(string name = null) where T : Component, new() => EngineHost.Make(name ?? typeof(T).Name).AddComponent<T>();

    /// <summary>A component on a prefab: an asset to be instantiated, not in the scene.</summary>
    public static T Prefab<T>(string name = null) where T : Component, new() => EngineHost.Prefab(name ?? typeof(T).Name).AddComponent<T>();

    /// <summary>The digit prefab that the number displays instantiate.</summary>
    public static GameObject DigitPrefab()
    {
        var p = EngineHost.Prefab("digit");
        p.AddComponent<SimpleSprite>();
        p.AddComponent<Number33>();
        return p;
    }

    public static T Display<T>() where T : Component, new() => (T)Digits(Add<T>());

    static object Digits(object display)
    {
        var f = display.GetType().GetField("numPref");
        if (f != null) f.SetValue(display, f.FieldType == typeof(Number33) ? DigitPrefab().GetComponent<Number33>() : DigitPrefab());
        return display;
    }

    /// <summary>A screen's script on an object with an AudioSource, its controls, displays and objects made as its scene holds them.</summary>
    public static T Build<T>() where T : Component, new()
    {
        var c = Add<T>();
        c.gameObject.AddComponent<AudioSource>();
        Fill(c, 2);
        return c;
    }

    static void Fill(object target, int depth)
    {
        foreach (var f in target.GetType().GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public))
        {
            if (f.IsInitOnly || f.GetValue(target) != null) continue;
            if (f.FieldType == typeof(AudioClip)) f.SetValue(target, Clip(1));
            if (f.FieldType != typeof(GameObject) && !(typeof(Component).IsAssignableFrom(f.FieldType) && !f.FieldType.IsAbstract)) continue;
            var go = EngineHost.Make(f.Name);
            go.AddComponent<Renderer>();
            go.AddComponent<AudioSource>();
            go.AddComponent<PackedSprite>();
            go.AddComponent<SimpleSprite>();
            if (f.FieldType == typeof(GameObject)) { f.SetValue(target, go); continue; }
            var c = typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(f.FieldType).Invoke(go, null);
            f.SetValue(target, Digits(c));
            if (depth > 0 && f.FieldType.Assembly == typeof(GlobalWork).Assembly) Fill(c, depth - 1);
        }
    }

    /// <summary>What a number display shows, highest cell first: digits, ',' for a separator cell, ' ' for a blank.</summary>
    public static string Shown(object display)
    {
        var t = display.GetType();
        var f = t.GetField("numb", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
        var cells = f != null ? (Number33[])f.GetValue(display)
            : Enumerable.Range(0, 4).Select(i => t.GetField("num" + i, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic))
                .Where(x => x != null).Select(x => (Number33)x.GetValue(display)).ToArray();
        return new string(cells.Reverse().Select(c =>
        {
            var s = c.GetComponent<SimpleSprite>();
            return s.pixelWidth == 0 ? ' ' : s.lowerLeftX == 300 ? ',' : (char)('0' + s.lowerLeftX / 30);
        }).ToArray());
    }

    /// <summary>A touch at the point, released on the next frame: a click for GUI buttons.</summary>
    public static void Click(float x, float y)
    {
        EngineHost.Touch(x, y);
        EngineHost.Step();
        EngineHost.Release();
        EngineHost.Step();
    }

    public static AudioClip Clip(float seconds) => new AudioClip { length = seconds };

    /// <summary>Steps until no request of GetStatus or applyApp is running (the server answers).</summary>
    public static void Settle()
    {
        if (!EngineHost.RunUntil(() => !GetStatus.runnable && !applyApp.runnable)) throw new TimeoutException("request still running");
    }

    /// <summary>A host on a free loopback port that answers every request with the body, status 200.</summary>
    public static string Answering(string body)
    {
        var listener = new HttpListener();
        int port = FreePort();
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        System.Threading.Tasks.Task.Run(() =>
        {
            while (true)
            {
                var context = listener.GetContext();
                context.Response.OutputStream.Write(System.Text.Encoding.UTF8.GetBytes(body));
                context.Response.Close();
            }
        });
        return "127.0.0.1:" + port;
    }
}
