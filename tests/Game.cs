using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A start of the game on a data folder of the test's own, driven by typed commands.</summary>
public sealed class Game : IDisposable
{
    public readonly string Data = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
    public readonly StringWriter Output = new StringWriter();
    public Host Host { get; private set; }

    public Game(string scene = "Title", string serverFolder = null, params object[] prefs)
    {
        Directory.CreateDirectory(Data);
        if (prefs.Length > 0)
        {
            var all = new System.Collections.Generic.Dictionary<string, object>();
            for (int i = 0; i < prefs.Length; i += 2) all[(string)prefs[i]] = prefs[i + 1];
            File.WriteAllText(Path.Combine(Data, "PlayerPrefs.json"), System.Text.Json.JsonSerializer.Serialize(all));
        }
        // The game's synchronous downloads (XmlDocument.Load) would wait on xunit's context.
        System.Threading.SynchronizationContext.SetSynchronizationContext(null);
        UnityEngine.Random.seed = 7;
        Host = new Host(Data, scene, Output, serverFolder);
    }

    public string Screen { get { return Host.Screen(); } }

    public Game Do(params string[] commands)
    {
        foreach (var c in commands) Host.Run(c);
        return this;
    }

    /// <summary>Quits and starts the program again on the same data folder.</summary>
    public void Restart(string scene, string serverFolder = null)
    {
        Host.Run("quit");
        Host.Dispose();
        Host = new Host(Data, scene, Output, serverFolder);
    }

    public static GameManager Gm { get { return GameManager.Instance; } }
    public static EnemyManager Em { get { return GameManager.Instance.enemy_manager; } }

    /// <summary>Runs frames until the condition holds; fails past the limit, saying what it waited for.</summary>
    public Game Until(Func<bool> condition, float seconds = 60, Func<string> waitedFor = null)
    {
        for (float t = 0; !condition(); t += Host.Step)
        {
            Assert.True(t < seconds, waitedFor != null ? waitedFor() : "waited " + seconds + " s in vain");
            EngineHost.Step(Host.Step);
        }
        return this;
    }

    /// <summary>A copy of the served files that a test may change; one file may be left out.</summary>
    public static string Served(string without = null)
    {
        var folder = Path.Combine(Path.GetTempPath(), "served-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        foreach (var f in Directory.GetFiles(GameServer.DefaultFolder).Where(f => Path.GetFileName(f) != without))
            File.Copy(f, Path.Combine(folder, Path.GetFileName(f)));
        return folder;
    }

    /// <summary>Runs frames until the screen shows the text.</summary>
    public Game Shows(string text, float seconds = 60)
    {
        return Until(() => Host.Screen().Contains(text), seconds, () => "no '" + text + "' in " + seconds + " s:\n" + Host.Screen());
    }

    /// <summary>A saved game: the name, the tutorial done, and the given keys.</summary>
    public static Game Saved(string scene, params object[] prefs)
    {
        return new Game(scene, null, new object[] { "ユーザー名", "太郎", "チュートリアル", 1 }.Concat(prefs).ToArray());
    }

    /// <summary>In Play, once the start and the stage intro are over.</summary>
    public Game Ready()
    {
        return Until(() => Gm != null && !Em.IsDestroy && Em.IsCoinMove);
    }

    /// <summary>Taps until the enemy now shown is beaten.</summary>
    public Game Beat()
    {
        Ready();
        for (int i = 0; i < 2000 && !Em.IsDestroy; i++) Do("click TapBG");
        return this;
    }

    public static void Has(string screen, params string[] lines)
    {
        foreach (var line in lines) Assert.Contains(line, screen);
    }

    public void Dispose()
    {
        Host.Dispose();
        try { Directory.Delete(Data, true); } catch (IOException) { }
    }
}
