// Stand-in for Unity's loading of files and assets: WWW (files and http:// for real), AssetBundle
// (a file per bundle; the manifest bundle lists each bundle's dependencies as plain text lines
// "bundle: dependency dependency"), and blank sprites and audio clips.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
    /// <summary>Reads a file or fetches an http:// URL; done when constructed, error set when it fails.</summary>
    public class WWW : CustomYieldInstruction, IDisposable
    {
        static readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        readonly string url;
        public byte[] bytes { get; private set; } = new byte[0];
        public string error { get; private set; }
        public bool isDone { get { return true; } }
        public override bool keepWaiting { get { return false; } }
        public string text { get { return Encoding.UTF8.GetString(bytes).TrimStart('\uFEFF'); } }

        public WWW(string url)
        {
            this.url = url;
            try
            {
                if (url.StartsWith("http://") || url.StartsWith("https://"))
                {
                    HttpResponseMessage response = http.GetAsync(url).GetAwaiter().GetResult();
                    if (response.IsSuccessStatusCode) bytes = response.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
                    else error = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
                else
                    bytes = File.ReadAllBytes(url.StartsWith("file:") ? new Uri(url).LocalPath : url);
            }
            catch (Exception e) { error = e.Message; }
        }

        public AudioClip GetAudioClip(bool threeD, bool stream) { return GetAudioClip(threeD, stream, AudioType.UNKNOWN); }
        public AudioClip GetAudioClip(bool threeD, bool stream, AudioType audioType)
        {
            return new AudioClip { name = Path.GetFileNameWithoutExtension(url) };
        }

        public void Dispose() { }
    }

    public class AssetBundle : Object
    {
        string path;
        bool unloaded;

        /// <summary>The bundle in that file, or null when there is no such file.</summary>
        public static AssetBundle LoadFromFile(string path)
        {
            if (!File.Exists(path)) return null;
            return new AssetBundle { path = path, name = Path.GetFileName(path) };
        }

        /// <summary>The manifest from the manifest bundle, else a blank asset of that name; null once unloaded.</summary>
        public T LoadAsset<T>(string name) where T : Object
        {
            if (unloaded) return null;
            T asset = typeof(T) == typeof(AssetBundleManifest) ? (T)(object)new AssetBundleManifest(File.ReadAllLines(path)) : (T)Activator.CreateInstance(typeof(T));
            asset.name = name;
            return asset;
        }

        public void Unload(bool unloadAllLoadedObjects) { unloaded = true; }
    }

    public class AssetBundleManifest : Object
    {
        readonly Dictionary<string, string[]> dependencies = new Dictionary<string, string[]>();

        public AssetBundleManifest() { }
        internal AssetBundleManifest(string[] lines)
        {
            foreach (string line in lines.Where(l => l.Contains(':')))
            {
                string[] parts = line.Split(':');
                dependencies[parts[0].Trim()] = parts[1].Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            }
        }

        public string[] GetAllDependencies(string assetBundleName)
        {
            return dependencies.TryGetValue(assetBundleName, out string[] deps) ? deps : new string[0];
        }
    }

    public class Sprite : Object { }

    public enum AudioType { UNKNOWN, MPEG }

    /// <summary>A clip read from a file; its length is what the test or caller gives it (the stand-in decodes no audio).</summary>
    public class AudioClip : Object
    {
        public float length { get; set; }
        public bool UnloadAudioData() { return true; }
    }

    public class AudioListener : Behaviour { }

    /// <summary>An audio source: it keeps what it plays (clip, volume, loop) and plays no sound. OneShots lists
    /// the clips given to PlayOneShot, a stand-in's way to see them.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop, playOnAwake = true;
        public float volume = 1f;
        public bool isPlaying { get; private set; }
        public readonly List<AudioClip> OneShots = new List<AudioClip>();
        public void Play() { isPlaying = clip != null; }
        public void Stop() { isPlaying = false; }
        public void PlayOneShot(AudioClip clip) { OneShots.Add(clip); }
    }
}
