using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A start of the game on a data folder of the test's own, driven by typed commands.</summary>
public sealed class Game : IDisposable
{
    public readonly string Data = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
    public readonly StringWriter Output = new StringWriter();
    public Host Host { get; private set; }

    public Game(string scene = "Title", string serverFolder = null)
    {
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
