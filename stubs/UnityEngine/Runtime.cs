// Stand-in for Unity's runtime services: Time, Screen, Application, PlayerPrefs (a readable JSON file
// in the data folder), Resources (the data files under src/Resources), Debug, Input, Physics, GUI,
// LayerMask and Camera (a plain orthographic mapping).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float timeSinceLevelLoad { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed 720 by 1280 portrait screen, not the real window or device size that Unity
        /// reports.
        /// </summary>
        public static int width { get { return 720; } }
        public static int height { get { return 1280; } }
    }

    public enum RuntimePlatform { OSXEditor, WindowsEditor, IPhonePlayer, Android }

    public static class Application
    {
        static string dataFolder;
        static string pendingShot;

        /// <summary>
        /// Always Android, whatever the machine the program runs on.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }

        public static string loadedLevelName { get { return EngineHost.LoadedLevelName; } }

        /// <summary>The data folder: PlayerPrefs and screenshots live here. GAME_DATA or ./data unless the host sets it.</summary>
        public static string persistentDataPath
        {
            get
            {
                if (dataFolder == null) DataFolder(Environment.GetEnvironmentVariable("GAME_DATA") ?? Path.Combine(Directory.GetCurrentDirectory(), "data"));
                return dataFolder;
            }
        }

        public static void DataFolder(string folder)
        {
            dataFolder = Path.GetFullPath(folder);
            Directory.CreateDirectory(dataFolder);
            PlayerPrefs.Reload();
        }

        public static event Action<string> UrlOpened;

        public static void OpenURL(string url)
        {
            // Only prints the URL and raises UrlOpened. Unity opens the URL in the system browser.
            Console.WriteLine("[OpenURL] " + url);
            UrlOpened?.Invoke(url);
        }

        public static void LoadLevel(string name) { EngineHost.LoadLevel(name); }

        /// <summary>Written at the end of the frame, as Unity does: a blank PNG of the screen's size.</summary>
        public static void CaptureScreenshot(string filename) { pendingShot = filename; }

        internal static void WritePendingScreenshot()
        {
            if (pendingShot == null) return;
            var path = Path.IsPathRooted(pendingShot) ? pendingShot : Path.Combine(persistentDataPath, pendingShot);
            pendingShot = null;
            File.WriteAllBytes(path, Texture2D.BlankPng(Screen.width, Screen.height));
            Debug.Log("screenshot written: " + path);
        }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, JsonElement> values;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

        internal static void Reload() { values = null; }

        static Dictionary<string, JsonElement> Values
        {
            get
            {
                if (values != null) return values;
                var path = FilePath;
                values = File.Exists(path)
                    ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(path))
                    : new Dictionary<string, JsonElement>();
                return values;
            }
        }

        static void Put(string key, object value)
        {
            // Each Set writes the whole JSON file at once. Unity keeps changes in memory until
            // Save is called or the application quits.
            Values[key] = JsonSerializer.SerializeToElement(value);
            Save();
        }

        public static void Save()
        {
            var options = new JsonSerializerOptions { WriteIndented = true, Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Values, options));
        }

        static bool IsFloat(JsonElement e) { return e.ValueKind == JsonValueKind.Number && (e.GetRawText().Contains('.') || e.GetRawText().Contains('E')); }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static void DeleteKey(string key) { if (Values.Remove(key)) Save(); }

        public static void SetInt(string key, int value) { Put(key, value); }
        public static void SetFloat(string key, float value) { Put(key, new FloatBox(value)); }
        public static void SetString(string key, string value) { Put(key, value); }

        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue)
        {
            return Values.TryGetValue(key, out var e) && e.ValueKind == JsonValueKind.Number && !IsFloat(e) ? e.GetInt32() : defaultValue;
        }

        public static float GetFloat(string key) { return GetFloat(key, 0); }
        public static float GetFloat(string key, float defaultValue)
        {
            return Values.TryGetValue(key, out var e) && IsFloat(e) ? (float)e.GetDouble() : defaultValue;
        }

        public static string GetString(string key) { return GetString(key, string.Empty); }
        public static string GetString(string key, string defaultValue)
        {
            return Values.TryGetValue(key, out var e) && e.ValueKind == JsonValueKind.String ? e.GetString() : defaultValue;
        }

        /// <summary>Keeps a whole-number float written as a float ("1.0"), so it reads back as one.</summary>
        [System.Text.Json.Serialization.JsonConverter(typeof(FloatBoxConverter))]
        sealed class FloatBox
        {
            public readonly float value;
            public FloatBox(float value) { this.value = value; }
        }

        sealed class FloatBoxConverter : System.Text.Json.Serialization.JsonConverter<FloatBox>
        {
            public override FloatBox Read(ref Utf8JsonReader reader, Type t, JsonSerializerOptions o) { return new FloatBox((float)reader.GetDouble()); }
            public override void Write(Utf8JsonWriter writer, FloatBox v, JsonSerializerOptions o)
            {
                var text = v.value.ToString("R", System.Globalization.CultureInfo.InvariantCulture);
                writer.WriteRawValue(text.Contains('.') || text.Contains('E') ? text : text + ".0");
            }
        }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();
        static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

        /// <summary>The folder of the data files: Resources beside the program, else src/Resources of the checkout.</summary>
        public static string Root { get { return Beside("Resources", Path.Combine("src", "Resources")); } }

        /// <summary>A folder copied beside the program, else the checkout's own, found upward from it.</summary>
        public static string Beside(string copied, string inCheckout)
        {
            var here = Path.Combine(AppContext.BaseDirectory, copied);
            if (Directory.Exists(here)) return here;
            for (var dir = new DirectoryInfo(AppContext.BaseDirectory); dir != null; dir = dir.Parent)
                if (Directory.Exists(Path.Combine(dir.FullName, inCheckout))) return Path.Combine(dir.FullName, inCheckout);
            return Path.Combine(Directory.GetCurrentDirectory(), inCheckout);
        }

        /// <summary>A prefab that data files name; the host registers it.</summary>
        public static void RegisterPrefab(GameObject prefab) { prefabs[prefab.name] = prefab; }

        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        public static Object Load(string path, Type type)
        {
            if (loaded.TryGetValue(path, out var cached)) return cached;
            Object result = null;
            var json = Path.Combine(Root, path + ".json");
            var txt = Path.Combine(Root, path + ".txt");
            if (typeof(ScriptableObject).IsAssignableFrom(type) && File.Exists(json))
            {
                var asset = (ScriptableObject)Activator.CreateInstance(type, true);
                asset.name = Path.GetFileName(path);
                using (var doc = JsonDocument.Parse(File.ReadAllText(json)))
                    Serializer.Fill(asset, doc.RootElement, Resolve);
                EngineHost.Call(asset, "OnEnable", null);
                result = asset;
            }
            else if (type == typeof(TextAsset) && File.Exists(txt))
                result = new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(txt) };
            else if (type == typeof(GameObject) && prefabs.TryGetValue(Path.GetFileName(path), out var prefab))
                result = prefab;
            if (result != null) loaded[path] = result;
            return result;
        }

        /// <summary>Forgets loaded assets, so the next Load reads the files again (a new start).</summary>
        public static void UnloadAll() { loaded.Clear(); }

        static Object Resolve(Type type, string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            if (type == typeof(GameObject))
            {
                if (prefabs.TryGetValue(name, out var go)) return go;
                Debug.LogError("No prefab registered as '" + name + "'");
                return null;
            }
            if (type == typeof(Sprite)) return new Sprite(name);
            if (typeof(Texture).IsAssignableFrom(type)) return new Texture2D(1, 1) { name = name };
            return null;
        }
    }

    public static class Debug
    {
        /// <summary>Where Log goes; null keeps it quiet. Errors and exceptions always go to standard error.</summary>
        public static TextWriter Out = Environment.GetEnvironmentVariable("GAME_LOG") == "1" ? Console.Error : null;

        public static void Log(object message) { if (Out != null) Out.WriteLine("[log] " + message); }
        public static void LogWarning(object message) { if (Out != null) Out.WriteLine("[warning] " + message); }

        public static void LogError(object message)
        {
            Console.Error.WriteLine("[error] " + message);
        }

        public static void LogException(Exception e)
        {
            Console.Error.WriteLine("[exception] " + e.GetType().Name + ": " + e.Message + Environment.NewLine + e.StackTrace);
        }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        internal static readonly List<Touch> touches = new List<Touch>();

        /// <summary>A touch that the host makes; it lasts one frame.</summary>
        public static void AddTouch(Vector2 position, TouchPhase phase) { touches.Add(new Touch { position = position, phase = phase }); }

        public static int touchCount { get { return touches.Count; } }
        public static Touch GetTouch(int index) { return touches[index]; }
    }

    public static class Physics
    {
        /// <summary>Hits the active BoxCollider whose world rectangle holds the ray's origin.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hit)
        {
            hit = new RaycastHit();
            // The ray's direction and z are ignored, and the first matching box in enumeration
            // order wins. Unity casts along the direction and reports the nearest hit.
            foreach (var box in EngineHost.All<BoxCollider>())
            {
                if (!box.enabled || !box.gameObject.activeInHierarchy) continue;
                var b = box.bounds;
                if (ray.origin.x >= b.min.x && ray.origin.x <= b.max.x && ray.origin.y >= b.min.y && ray.origin.y <= b.max.y)
                {
                    hit.transform = box.transform;
                    return true;
                }
            }
            return false;
        }
    }

    public static class LayerMask
    {
        /// <summary>
        /// Only Default (0) and UI (5) are known; every other name gives -1. Unity also knows its
        /// other built-in layers and the project's own layers.
        /// </summary>
        public static int NameToLayer(string layerName) { return layerName == "Default" ? 0 : layerName == "UI" ? 5 : -1; }
    }

    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

    public class GUIStyleState
    {
        public Color textColor;
    }

    public class GUIStyle
    {
        public int fontSize;
        public TextAnchor alignment;
        public bool wordWrap;
        public GUIStyleState normal = new GUIStyleState();
    }

    public static class GUI
    {
        /// <summary>What OnGUI drew since the host last cleared it.</summary>
        public static readonly List<string> Drawn = new List<string>();

        /// <summary>
        /// Draws nothing; it only records the text, so the host can read what was shown from Drawn.
        /// </summary>
        public static void Label(Rect position, string text, GUIStyle style) { Drawn.Add(text); }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        public static Camera main
        {
            get
            {
                foreach (var go in EngineHost.LiveObjects())
                    if (go.tag == "MainCamera" && go.activeInHierarchy && go.GetComponent<Camera>() is Camera c) return c;
                return null;
            }
        }

        float PixelsPerUnit { get { return Screen.height / (2 * orthographicSize); } }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            var c = transform.position;
            // The camera's rotation is ignored; only its position offsets the mapping.
            // ScreenPointToRay likewise always points along +z.
            return new Vector3((position.x - c.x) * PixelsPerUnit + Screen.width / 2f, (position.y - c.y) * PixelsPerUnit + Screen.height / 2f, position.z - c.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            var c = transform.position;
            return new Vector3((position.x - Screen.width / 2f) / PixelsPerUnit + c.x, (position.y - Screen.height / 2f) / PixelsPerUnit + c.y, position.z + c.z);
        }

        public Ray ScreenPointToRay(Vector3 position) { return new Ray(ScreenToWorldPoint(position), new Vector3(0, 0, 1)); }
    }
}
