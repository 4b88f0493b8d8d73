// Stand-in for Unity's engine: Resources, TextAsset, AudioClip, AudioSource, Texture2D, BoxCollider.
// Art and sound are blank placeholders; text assets are read from the output's Resources folder.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        string m_text;
        public TextAsset(string text) { m_text = text ?? ""; }
        public string text { get { return m_text; } }
    }

    public class AudioClip : Object { }

    public class Texture2D : Object
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        public int width { get; private set; }
        public int height { get; private set; }
    }

    public class BoxCollider : Component
    {
        /// <summary>
        /// Only a field here; Unity's Collider.enabled is a property that switches collision off.
        /// </summary>
        public bool enabled = true;
        public Vector3 size = Vector3.one;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool loop;
        bool m_playing;

        /// <summary>Set by Play (with a clip), cleared by Stop: blank clips never end by themselves.</summary>
        public bool isPlaying { get { return m_playing; } }

        public void Play() { if ((object)clip != null) m_playing = true; }
        public void Stop() { m_playing = false; }
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, Object> s_cache = new Dictionary<string, Object>();
        static readonly string[] s_textExt = { ".xml", ".txt", ".json", ".bytes", ".csv" };

        public static Object Load(string path)
        {
            Object cached;
            if (s_cache.TryGetValue(path, out cached) && cached != null)
                return cached;
            Object o = LoadNew(path);
            if ((object)o != null)
                s_cache[path] = o;
            return o;
        }

        /// <summary>
        /// Frees nothing and returns an empty operation, unlike Unity, which unloads assets nothing
        /// references.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets()
        {
            return new AsyncOperation();
        }

        static T Blank<T>(T t, string path) where T : Object
        {
            t.name = Path.GetFileName(path);
            return t;
        }

        static Object LoadNew(string path)
        {
            if (path.StartsWith("Prefabs/"))
                return EngineLoop.LoadPrefab(path.Substring("Prefabs/".Length));
            if (path.StartsWith("Sound/"))
                return Blank(new AudioClip(), path);
            string basePath = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            foreach (string ext in s_textExt)
                if (File.Exists(basePath + ext))
                {
                    return Blank(new TextAsset(File.ReadAllText(basePath + ext)), path);
                }
            if (path.StartsWith("XML/"))
                return null;
            // A missing asset gives a blank 32x32 texture here (null under XML/), unlike Unity,
            // which returns null.
            return Blank(new Texture2D(32, 32), path);
        }
    }
}
