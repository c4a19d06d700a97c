// Stand-in for Unity (not Unity): sound, animation, video, particles and render data. Nothing is
// played or drawn; each keeps the state that the scripts set and read.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public bool mute { get; set; }
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class AnimationClip : Object { }

    public struct AnimatorClipInfo
    {
        public AnimationClip clip { get; internal set; }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        readonly HashSet<string> triggers = new HashSet<string>();
        string state;
        public void SetFloat(string name, float value) => floats[name] = value;
        public float GetFloat(string name) => floats.TryGetValue(name, out var v) ? v : 0;
        public void SetTrigger(string name) => triggers.Add(name);
        /// <summary>True once the trigger was set.</summary>
        public bool GetBool(string name) => triggers.Contains(name);
        public void Play(string stateName) => state = stateName;
        public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layerIndex) => state == null
            ? new AnimatorClipInfo[0] : new[] { new AnimatorClipInfo { clip = new AnimationClip { name = state } } };
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
    }

    public class Material : Object
    {
        public Color color { get; set; } = Color.white;
        public Texture mainTexture { get; set; }
    }

    public class Sprite : Object { }

    public class SpriteRenderer : Component
    {
        public Sprite sprite { get; set; }
    }

    public class Mesh : Object { }

    public class SkinnedMeshRenderer : Component
    {
        public Transform[] bones { get; set; } = new Transform[0];
        public Mesh sharedMesh { get; set; }
        public Material[] materials { get; set; } = new Material[0];
    }
}

namespace UnityEngine.Video
{
    public class VideoClip : Object
    {
        public double length { get; set; }
    }

    /// <summary>Plays its clip from awake and raises loopPointReached when the clip's length has run.</summary>
    public class VideoPlayer : Behaviour
    {
        public delegate void EventHandler(VideoPlayer source);
        public event EventHandler loopPointReached;
        public VideoClip clip { get; set; }
        double time;

        internal override void Tick(float dt)
        {
            if (clip == null || time >= clip.length) return;
            if ((time += dt) >= clip.length) loopPointReached?.Invoke(this);
        }
    }
}

namespace UnityEngine.Animations
{
    /// <summary>Only here so that the namespace exists for the scripts that name it.</summary>
    internal static class AnimationsNamespace { }
}
