/*
 * Drives a loaded scene from text commands and reports what is visible on it. The constructor
 * resets engine and plugin state left from any earlier host, starts a GameServer, points the scene
 * and game-data addresses at it, registers the scenes once per process, and loads the requested
 * scene. Run parses one command line and turns it into a click, text input, slider value, popup
 * choice, touch, wait or application event; most commands then advance the engine by one Step, so
 * the effect gets a frame to happen. Screen walks every active object and prints one line per
 * component that has something to show. Dispose unloads the scene before stopping the server.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UIInfo;
using UnityEngine;

/// <summary>
/// The engine host's part: starts the server stand-in, loads a scene, runs the frame loop and turns
/// typed commands into touches, printing what the screen shows.
/// </summary>
public sealed class Host : IDisposable
{
    /// <summary>
    /// One frame at 30 frames per second. Every command that advances the engine uses this fixed
    /// delta.
    /// </summary>
    public const float Step = 1f / 30f;
    /// <summary>
    /// This flag is static, so Scenes.Register runs only once per process even when several hosts
    /// are created one after another.
    /// </summary>
    static bool registered;
    readonly GameServer server;
    readonly TextWriter output;
    public bool Quit { get; private set; }

    public Host(string dataFolder, string scene, TextWriter output, string serverFolder = null)
    {
        this.output = output;
        // Unloading first, and then clearing static state in NewStart, keeps objects and flags
        // from an earlier host out of this run.
        EngineHost.Unload();
        Application.DataFolder(dataFolder);
        server = new GameServer(serverFolder ?? GameServer.DefaultFolder);
        Scenes.Server = server.Address;
        // This address is set before LoadNow, so game-data requests made while the scene loads go
        // to this server.
        GameDataExtension.path = server.Address + "/fighter/params.php";
        NewStart();
        if (!registered) { Scenes.Register(); registered = true; }
        EngineHost.LoadNow(scene);
    }

    /// <summary>What a new start of the program has: nothing loaded yet.</summary>
    static void NewStart()
    {
        // GameDataExtension keeps its load state in statics. IsLoad is cleared, and the non-public
        // static param field gets an empty XmlDocument, so no parameters parsed by an earlier host
        // remain.
        typeof(GameDataExtension).GetProperty("IsLoad").SetValue(null, false);
        typeof(GameDataExtension).GetField("param", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static)
            .SetValue(null, new System.Xml.XmlDocument());
        Resources.UnloadAll();
        MetapsPluginAndroid.Reset();
        ActPackage.Reset();
        IMobileSdkAdsUnityPlugin.Views.Clear();
        AndroidJavaObject.Calls.Clear();
        GrowthPush.Events.Clear();
    }

    public void Wait(float seconds)
    {
        // The duration is rounded up to whole frames, with a small tolerance so float error does
        // not add an extra frame. For example, 1 second gives 30 frames, 0.5 gives 15, 0.04 gives
        // 2, and 0 gives none.
        int frames = (int)Math.Ceiling(seconds / Step - 1e-4);
        for (int i = 0; i < frames; i++) EngineHost.Step(Step);
    }

    /// <summary>Runs one command; returns false for a command it does not know.</summary>
    public bool Run(string line)
    {
        // The line is split into at most three parts, so the third part keeps its spaces: "type
        // Root/Input hello world" gives a command, a path and "hello world". Blank lines and lines
        // starting with # count as handled.
        var parts = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
        if (parts.Length == 0 || parts[0].StartsWith("#")) return true;
        string arg = parts.Length > 1 ? parts[1] : null, rest = parts.Length > 2 ? parts[2] : null;
        switch (parts[0])
        {
            case "click":
                int times = 1;
                // A count that is not an integer is reported, but the line still returns true, so
                // only unknown commands return false. Each click gets its own frame.
                if (rest != null && !int.TryParse(rest, out times)) { Say("click takes a count, not '" + rest + "'"); return true; }
                for (int i = 0; i < times; i++) { Click(arg); EngineHost.Step(Step); }
                return true;
            case "type":
                var input = Find<UIInput>(arg);
                // A literal \n in the text becomes a newline, so multi-line input fits on one
                // command line. The frame is stepped even when no input was found.
                if (input != null) input.Submit((rest ?? string.Empty).Replace("\\n", "\n"));
                EngineHost.Step(Step);
                return true;
            case "slide":
                var slider = Find<UIProgressBar>(arg);
                // The value is parsed with the invariant culture, so "0.5" works in every locale.
                // The range from 0 to 1 appears only in the message and is not checked.
                if (slider != null && float.TryParse(rest, NumberStyles.Float, CultureInfo.InvariantCulture, out var v)) slider.value = v;
                else if (slider != null) Say("slide takes a value from 0 to 1");
                EngineHost.Step(Step);
                return true;
            case "select":
                var popup = Find<UIPopupList>(arg);
                if (popup != null)
                {
                    // Only an exact item string is accepted. Anything else lists the items that
                    // are available.
                    if (popup.items.Contains(rest)) popup.value = rest;
                    else Say("no item '" + rest + "' in " + string.Join(", ", popup.items));
                }
                EngineHost.Step(Step);
                return true;
            case "touch":
                var go = Target(arg);
                // Sends a raw ended touch at the object's screen point through the main camera,
                // without the collider search that Click does. Nothing is sent when there is no
                // main camera.
                if (go != null && Camera.main != null) Input.AddTouch(Camera.main.WorldToScreenPoint(go.transform.position), TouchPhase.Ended);
                EngineHost.Step(Step);
                return true;
            case "wait":
                // Negative or unparsable durations are rejected. A valid wait steps only the
                // frames computed by Wait, with no extra frame.
                if (float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out var s) && s >= 0) Wait(s);
                else Say("wait takes seconds");
                return true;
            case "screen":
                output.Write(Screen());
                return true;
            case "pause":
                // pause only broadcasts the event, while resume broadcasts and then steps one
                // frame.
                EngineHost.Broadcast("OnApplicationPause", true);
                return true;
            case "resume":
                EngineHost.Broadcast("OnApplicationPause", false);
                EngineHost.Step(Step);
                return true;
            case "quit":
                EngineHost.Broadcast("OnApplicationQuit");
                // Quit is only a flag for the caller. Nothing is unloaded until Dispose runs.
                Quit = true;
                return true;
            default:
                Say("unknown command '" + parts[0] + "': click PATH [N], type PATH TEXT, slide PATH VALUE, select PATH VALUE, touch PATH, wait SECONDS, screen, pause, resume, quit");
                return false;
        }
    }

    void Say(string text) { output.WriteLine("? " + text); }

    GameObject Target(string path)
    {
        // Every lookup goes through this method, so a missing path is reported once and the caller
        // gets null.
        if (string.IsNullOrEmpty(path)) { Say("which object?"); return null; }
        var go = GameObject.Find(path);
        if (go == null) Say("nothing active is called '" + path + "'");
        return go;
    }

    T Find<T>(string path) where T : class
    {
        var go = Target(path);
        if (go == null) return null;
        var c = go.GetComponent<T>();
        if (c == null) Say("'" + path + "' has no " + typeof(T).Name);
        return c;
    }

    /// <summary>NGUI gives the touch to the topmost active collider over the object: the last one drawn in its subtree.</summary>
    void Click(string path)
    {
        var go = Target(path);
        if (go == null) return;
        // Walks the subtree parent first, children in order, and keeps the last active object that
        // can take a touch. That is an object whose Collider2D is enabled, or, when it has no
        // Collider2D, one with a UIButton or a BoxCollider. For a fighter row's Button, its Lock
        // child with a BoxCollider wins while Lock is active.
        var hit = Subtree(go).Where(o => o.activeInHierarchy && (o.GetComponent<Collider2D>() is Collider2D c2 ? c2.enabled
            : o.GetComponent<UIButton>() != null || o.GetComponent<BoxCollider>() != null)).LastOrDefault();
        if (hit == null) { Say("'" + path + "' takes no touch"); return; }
        if (hit != go) output.WriteLine("(the touch went to " + PathOf(hit) + ")");
        // OnClick goes to the object that was hit, not to the one named, and a note is printed
        // when the two differ.
        hit.SendMessage("OnClick");
    }

    static IEnumerable<GameObject> Subtree(GameObject go)
    {
        // Order is parent first, then each child's subtree in transform order. Click's choice of
        // the last match depends on this order.
        yield return go;
        foreach (Transform child in go.transform)
            foreach (var d in Subtree(child.gameObject)) yield return d;
    }

    static string PathOf(GameObject go)
    {
        var names = new List<string>();
        // Each parent's name is inserted at the front, which gives a root-first path such as
        // Menu/Info/FighterInfo.
        for (var t = go.transform; t != null; t = t.parent) names.Insert(0, t.name);
        return string.Join("/", names);
    }

    /// <summary>Every active label, picture and bar, then the ads, web views, music and debug overlay.</summary>
    public string Screen()
    {
        var sb = new StringBuilder();
        // Roots are taken from every Transform the engine holds. Then only objects active in the
        // hierarchy are described, with one line for each component that Describe reports.
        foreach (var root in EngineHost.All<Transform>().Where(t => t.parent == null))
            foreach (var go in Subtree(root.gameObject).Where(o => o.activeInHierarchy))
                foreach (var c in go.GetComponents<Component>())
                {
                    var line = Describe(c);
                    if (line != null) sb.Append(PathOf(go)).Append(": ").AppendLine(line);
                }
        foreach (var v in IMobileSdkAdsUnityPlugin.Views) sb.AppendLine(v.ToString());
        if (GrowthPush.Initialized) sb.AppendLine("push: registered, events " + string.Join(", ", GrowthPush.Events));
        foreach (var wall in MetapsPluginAndroid.WallsOpened) sb.AppendLine("offer wall: opened " + wall);
        sb.AppendLine("music: " + (AudioController.Music ?? "none"));
        // Drawn is cleared before OnGUI is broadcast, so the debug lines come only from this
        // call's drawing.
        GUI.Drawn.Clear();
        EngineHost.Broadcast("OnGUI");
        foreach (var text in GUI.Drawn) sb.AppendLine("debug: " + text);
        return sb.ToString();
    }

    static string Describe(Component c)
    {
        switch (c)
        {
            // Returns null for components with nothing to show, such as an empty label, a sprite
            // with no name and full fill, or a disabled SpriteRenderer. Newlines in label text
            // print as ⏎, so each component stays on one line. Alpha and fill appear only below 1,
            // with two decimals.
            case UILabel l: return l.text.Length == 0 ? null : "\"" + l.text.Replace("\n", "⏎") + "\"" + (l.alpha < 1 ? " alpha " + l.alpha.ToString("0.00") : "")
                + (l.bitmapFont != null ? " font " + l.bitmapFont.name : "");
            case UISprite s: return s.spriteName == null && s.fillAmount >= 1 ? null : "sprite " + s.spriteName + (s.fillAmount < 1 ? " fill " + s.fillAmount.ToString("0.00") : "");
            case UITexture t: return t.mainTexture == null ? null : "texture " + t.mainTexture.name + (t.alpha < 1 ? " alpha " + t.alpha.ToString("0.00") : "");
            case UI2DSprite p: return p.sprite2D == null ? null : "picture " + p.sprite2D.name;
            case SpriteRenderer r: return r.sprite == null || !r.enabled ? null : "sprite " + r.sprite.name + (r.color.a < 1 ? " alpha " + r.color.a.ToString("0.00") : "");
            case UIProgressBar b: return "bar " + b.value.ToString("0.00");
            case UIInput i: return "input \"" + i.value + "\"";
            case UIPopupList p: return "list " + string.Join(", ", p.items) + " [" + p.value + "]";
            case UICenterOnChild cc: return cc.centeredObject == null ? null : "page " + cc.centeredObject.name;
            case ClipPlayer a: return a.playingClip == null ? null : "playing " + a.playingClip;
            case NendAdIcon n: return "nend icon " + (n.Visible ? "shown" : "hidden");
            case NendAdBanner n: return "nend banner " + (n.Visible ? "shown" : "hidden");
            case WebViewObject w: return "web view " + w;
            // A button with no label or picture of its own still shows up, so clickable objects
            // can be seen in the listing.
            case UIButton _: return "button";
            default: return null;
        }
    }

    /// <summary>The program's end: the scene's objects are destroyed, then the server stops.</summary>
    public void Dispose()
    {
        EngineHost.Unload();
        server.Dispose();
    }
}
