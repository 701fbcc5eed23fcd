// Stand-in for Unity's rendering and animation components: renderers, materials and shaders found by
// name, canvases, and Animation/Animator playing clips in game time and firing their AnimationEvents
// on the object's behaviours by function name.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Shader : Object
    {
        static readonly Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();
        public static Shader Find(string name)
        {
            if (!shaders.TryGetValue(name, out Shader s)) shaders[name] = s = new Shader { name = name };
            return s;
        }
    }

    public class Material : Object
    {
        public Shader shader;
        public Material(Shader shader) { this.shader = shader; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public int sortingOrder;
        public Material[] sharedMaterials = new Material[0];
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1, 1);
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1f;
        public bool interactable = true, blocksRaycasts = true;
    }

    public class Canvas : Behaviour
    {
        public Camera worldCamera;
    }

    public class AnimationEvent
    {
        public float time;
        public string functionName;
    }

    public class AnimationClip : Object
    {
        readonly List<AnimationEvent> _events = new List<AnimationEvent>();
        public float length { get; set; }
        public AnimationEvent[] events { get { return _events.ToArray(); } set { _events.Clear(); _events.AddRange(value); } }
        public void AddEvent(AnimationEvent evt) { _events.Add(evt); }
    }

    /// <summary>One clip playing on an object: fires its events once their time is reached, ends at its length.</summary>
    internal class ClipPlayer
    {
        internal readonly AnimationClip clip;
        readonly GameObject go;
        readonly float start = Time.time;
        readonly HashSet<AnimationEvent> fired = new HashSet<AnimationEvent>();

        internal ClipPlayer(GameObject go, AnimationClip clip) { this.go = go; this.clip = clip; }
        internal bool playing { get { return Engine.playing.Contains(this); } }

        internal void Advance()
        {
            if (go.destroyed || !go.activeInHierarchy) { Engine.playing.Remove(this); return; }
            float t = Time.time - start;
            foreach (AnimationEvent e in clip.events.OrderBy(e => e.time))
                if (e.time <= t && fired.Add(e)) Engine.Send(go, e.functionName);
            if (t >= clip.length) Engine.playing.Remove(this);
        }
    }

    public class Animation : Behaviour
    {
        ClipPlayer player;
        public AnimationClip clip;
        public bool isPlaying { get { return player != null && player.playing; } }
        public bool Play()
        {
            if (clip == null) return false;
            Engine.playing.Remove(player);
            Engine.playing.Add(player = new ClipPlayer(gameObject, clip));
            return true;
        }
    }

    public class RuntimeAnimatorController : Object
    {
        public AnimationClip[] animationClips = new AnimationClip[0];
    }

    public struct AnimatorStateInfo
    {
        internal string state;
        public bool IsName(string name) { return state == name; }
    }

    /// <summary>Play(state) plays the controller's clip of that name (a clip of length 1 when there is none);
    /// the state is current while its clip plays.</summary>
    public class Animator : Behaviour
    {
        ClipPlayer player;
        string state;
        public RuntimeAnimatorController runtimeAnimatorController = new RuntimeAnimatorController();
        /// <summary>The last trigger set; the stand-in has no transitions to take.</summary>
        public string Trigger { get; private set; }

        public void Play(string stateName, int layer, float normalizedTime)
        {
            AnimationClip clip = runtimeAnimatorController.animationClips.FirstOrDefault(c => c.name == stateName)
                ?? new AnimationClip { name = stateName, length = 1f };
            Engine.playing.Remove(player);
            Engine.playing.Add(player = new ClipPlayer(gameObject, clip));
            state = stateName;
        }

        public void SetTrigger(string name) { Trigger = name; }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo { state = player != null && player.playing ? state : null };
        }
    }
}

namespace UnityEngine.U2D
{
    public class SpriteAtlas : Object { }

    public static class SpriteAtlasManager
    {
        public static event Action<string, Action<SpriteAtlas>> atlasRequested;
        /// <summary>Raises atlasRequested as Unity does when a sprite needs an atlas that isn't loaded; Unity has no public form of it.</summary>
        public static bool RequestAtlas(string tag, Action<SpriteAtlas> action)
        {
            if (atlasRequested == null) return false;
            atlasRequested(tag, action);
            return true;
        }
    }
}
