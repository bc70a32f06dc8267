// Stand-in for Unity's built-in components and assets: Sprite, Texture2D (blank placeholders),
// Renderer, SpriteRenderer, Animation and Animator (named clips with a length and events), ParticleSystem,
// Rigidbody2D (falls, rests on the ground, sleeps), colliders, and WWW (a real HTTP fetch).
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class Texture : Object
    {
        public int width, height;
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }

        /// <summary>Reads the size from PNG data; the pixels are not kept.</summary>
        public bool LoadImage(byte[] data)
        {
            // Any 24 or more bytes count as an image, and no pixels are kept. The size is read
            // from where a PNG header keeps it, whereas Unity decodes PNG and JPEG data.
            if (data == null || data.Length < 24) return false;
            width = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
            height = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
            return true;
        }

        /// <summary>
        /// Unity has no such method. It writes a black 8-bit RGB PNG of w by h, where each row is a
        /// zero filter byte followed by zero pixels.
        /// </summary>
        internal static byte[] BlankPng(int w, int h)
        {
            var raw = new MemoryStream();
            using (var z = new ZLibStream(raw, CompressionLevel.Fastest, true))
            {
                var row = new byte[1 + w * 3];
                for (int y = 0; y < h; y++) z.Write(row, 0, row.Length);
            }
            var png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
            var ihdr = new byte[13];
            Big(ihdr, 0, w); Big(ihdr, 4, h);
            ihdr[8] = 8; ihdr[9] = 2;
            Chunk(png, "IHDR", ihdr);
            Chunk(png, "IDAT", raw.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static void Big(byte[] b, int at, int v) { b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v; }

        static void Chunk(Stream s, string type, byte[] data)
        {
            var head = new byte[8];
            Big(head, 0, data.Length);
            for (int i = 0; i < 4; i++) head[4 + i] = (byte)type[i];
            s.Write(head, 0, 8);
            s.Write(data, 0, data.Length);
            uint crc = 0xffffffff;
            foreach (var b in head.Skip(4).Concat(data))
            {
                crc ^= b;
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xedb88320 ^ (crc >> 1) : crc >> 1;
            }
            var tail = new byte[4];
            Big(tail, 0, (int)~crc);
            s.Write(tail, 0, 4);
        }
    }

    /// <summary>A blank placeholder picture with the name that the data gives it.</summary>
    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }

        /// <summary>
        /// Unity sprites come from Sprite.Create over a real texture. This one gets only a name and
        /// a 1×1 texture of that name.
        /// </summary>
        public Sprite(string name)
        {
            this.name = name;
            texture = new Texture2D(1, 1) { name = name };
        }
    }

    public class Renderer : Behaviour
    {
        /// <summary>The size in world units at scale one, centred on the transform.</summary>
        public Vector3 size = Vector3.one;

        public Bounds bounds
        {
            get
            {
                // Unity measures the drawn mesh or sprite. Here the bounds are size times the
                // absolute world scale, and rotation is ignored: size (2,1,1) at scale (-3,2,1)
                // gives a 6×2×1 box.
                var s = transform.lossyScale;
                return new Bounds(transform.position, new Vector3(size.x * Math.Abs(s.x), size.y * Math.Abs(s.y), size.z * Math.Abs(s.z)));
            }
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Collider2D : Behaviour { }

    public class BoxCollider2D : Collider2D { }

    public class Collider : Behaviour { }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;

        public Bounds bounds
        {
            get
            {
                var s = transform.lossyScale;
                return new Bounds(transform.position, new Vector3(size.x * Math.Abs(s.x), size.y * Math.Abs(s.y), size.z));
            }
        }
    }

    public class Collision2D { }

    public class Rigidbody2D : Component
    {
        /// <summary>The world height of the ground that bodies fall onto; the host sets it.</summary>
        public static float groundLevel = -4f;

        public float gravityScale = 1;
        Vector2 v;
        float restTime;
        bool asleep, grounded;

        public Vector2 velocity
        {
            get { return v; }
            set { v = value; asleep = false; restTime = 0; }
        }

        public bool IsAwake() { return !asleep; }

        internal static void StepAll(float dt)
        {
            foreach (var body in EngineHost.All<Rigidbody2D>())
                if (body.gameObject.activeInHierarchy) body.Step(dt);
        }

        /// <summary>
        /// This is not Unity's physics. Only gravity acts until a flat ground at groundLevel stops
        /// the body dead, 0.5 s resting there puts it to sleep, and every grounded step sends
        /// OnCollisionStay2D.
        /// </summary>
        void Step(float dt)
        {
            if (!asleep)
            {
                v.y -= 9.81f * gravityScale * dt;
                var p = transform.position + (Vector3)v * dt;
                grounded = p.y <= groundLevel;
                if (grounded)
                {
                    p.y = groundLevel;
                    v = Vector2.zero;
                    restTime += dt;
                    if (restTime >= 0.5f) asleep = true;
                }
                transform.position = p;
            }
            if (grounded) gameObject.SendMessage("OnCollisionStay2D", new Collision2D());
        }
    }

    public class AnimationEvent
    {
        public float time;
        public string functionName;
        /// <summary>Where the message goes when it is not the clip's own object (what the editor wires).</summary>
        public GameObject receiver;
    }

    public class AnimationClip : Object
    {
        public float length;
        public bool loop;
        public List<AnimationEvent> events = new List<AnimationEvent>();

        public void AddEvent(AnimationEvent evt) { events.Add(evt); }
    }

    /// <summary>Plays the named clips the scene gave it; each event is sent to the object as a message.</summary>
    public abstract class ClipPlayer : Behaviour
    {
        [SerializeField] List<AnimationClip> clips = new List<AnimationClip>();
        [SerializeField] List<string> names = new List<string>();
        AnimationClip current;
        float t;

        public void AddClip(AnimationClip clip, string newName)
        {
            clips.Add(clip);
            names.Add(newName);
        }

        public string playingClip { get { return current == null ? null : names[clips.IndexOf(current)]; } }

        public bool isPlaying { get { return current != null; } }

        /// <summary>
        /// Unlike in Unity, clips move nothing here. Playing only fires each event by its time:
        /// events at time 0 fire at once, and the rest fire in the step that reaches them.
        /// </summary>
        protected bool PlayClip(string clipName)
        {
            int i = names.IndexOf(clipName);
            if (i < 0) { Debug.LogWarning(gameObject.name + ": no clip '" + clipName + "'"); return false; }
            current = clips[i];
            t = 0;
            Fire(-1, 0);
            return true;
        }

        public void Stop() { current = null; }

        void Fire(float from, float to)
        {
            var clip = current;
            foreach (var e in clip.events.Where(e => e.time > from && e.time <= to).ToList())
            {
                if (current != clip) return;
                (e.receiver != null ? e.receiver : gameObject).SendMessage(e.functionName);
            }
        }

        internal static void StepAll(float dt)
        {
            foreach (var p in EngineHost.All<ClipPlayer>())
                if (p.current != null && p.enabledField && p.gameObject.activeInHierarchy) p.Step(dt);
        }

        void Step(float dt)
        {
            var clip = current;
            float from = t;
            t += dt;
            if (t < clip.length) { Fire(from, t); return; }
            Fire(from, clip.length);
            if (current != clip) return;
            if (clip.loop) { t -= clip.length; Fire(-1, t); }
            else current = null;
        }
    }

    public class Animation : ClipPlayer
    {
        public string clipName;
        public bool playAutomatically;

        void OnEnable()
        {
            if (playAutomatically) Play();
        }

        public bool Play() { return PlayClip(clipName); }
        public bool Play(string animation) { return PlayClip(animation); }
    }

    public class Animator : ClipPlayer
    {
        public void Play(string stateName) { PlayClip(stateName); }
    }

    public class ParticleSystem : Component
    {
        /// <summary>
        /// Unlike Unity's particle system, this emits nothing.
        /// </summary>
        public void Play() { }
        public void Stop() { }
    }

    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
        public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
    }

    /// <summary>Fetches for real, in the background; a coroutine that yields it waits until it is done.</summary>
    public sealed class WWW : IDisposable
    {
        /// <summary>
        /// Unlike Unity's WWW, each request here fails after 10 seconds.
        /// </summary>
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        readonly Task task;

        readonly string url;
        public bool isDone { get { return task.IsCompleted; } }
        public string error { get; private set; }
        public string text { get; private set; }


        public WWW(string url, WWWForm form)
        {
            this.url = url;
            task = Fetch(form);
        }

        async Task Fetch(WWWForm form)
        {
            try
            {
                var response = form == null
                    ? await client.GetAsync(url).ConfigureAwait(false)
                    : await client.PostAsync(url, new FormUrlEncodedContent(form.fields)).ConfigureAwait(false);
                text = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
            }
            catch (Exception e)
            {
                error = e.Message;
                text = string.Empty;
            }
        }

        /// <summary>The host's frames run faster than the network: a waiting coroutine blocks until the answer is in.</summary>
        internal void Wait() { task.Wait(TimeSpan.FromSeconds(15)); }

        public void Dispose() { }
    }
}
