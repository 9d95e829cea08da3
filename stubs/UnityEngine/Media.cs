// Stand-in for UnityEngine's animation, audio, particles, renderers, assets, inspector attributes and Android bridge (Unity is not here): data holders, no sound or drawing.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Keeps the parameters set on it and the last trigger.</summary>
    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> mParameters = new Dictionary<string, object>();
        public string LastTrigger { get; private set; }

        public void SetBool(string name, bool value) { mParameters[name] = value; }
        public void SetInteger(string name, int value) { mParameters[name] = value; }
        public void SetFloat(string name, float value) { mParameters[name] = value; }
        public void SetTrigger(string name) { mParameters[name] = true; LastTrigger = name; }
        public void ResetTrigger(string name) { mParameters[name] = false; }
        public bool GetBool(string name) => mParameters.TryGetValue(name, out var v) && v is bool b && b;
        public int GetInteger(string name) => mParameters.TryGetValue(name, out var v) && v is int i ? i : 0;
        public float GetFloat(string name) => mParameters.TryGetValue(name, out var v) && v is float f ? f : 0f;
    }

    public class AnimationClip : Object { }

    public class Animation : Behaviour
    {
        public AnimationClip clip { get; set; }
        public bool isPlaying { get; private set; }
        public bool Play() { isPlaying = clip != null; return isPlaying; }
        public void Stop() { isPlaying = false; }
    }

    public class AudioClip : Object { }

    /// <summary>Keeps its settings and the last clip played (LastPlayed); plays nothing.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public float volume { get; set; } = 1f;
        public bool mute { get; set; }
        public bool isPlaying { get; private set; }
        public AudioClip LastPlayed { get; private set; }

        public void Play() { isPlaying = clip != null; if (clip != null) LastPlayed = clip; }
        public void PlayOneShot(AudioClip clip) { if (clip != null) LastPlayed = clip; }
        /// <summary>
        /// volumeScale is ignored here; in Unity it scales the volume of the one-shot clip.
        /// </summary>
        public void PlayOneShot(AudioClip clip, float volumeScale) => PlayOneShot(clip);
        public void Stop() { isPlaying = false; }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class Material : Object
    {
        public Material() { }
        public Material(Material source) { name = source.name; color = source.color; }
        public Color color { get; set; } = Color.white;
    }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        public Material material { get; set; }
        /// <summary>
        /// Here sharedMaterial and material are one property; in Unity, reading material gives the
        /// renderer its own copy of the shared material, so changes to it do not reach other
        /// renderers.
        /// </summary>
        public Material sharedMaterial { get => material; set => material = value; }
        public Material[] materials { get; set; } = new Material[0];
    }

    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }
    public class TrailRenderer : Renderer
    {
        /// <summary>
        /// Does nothing here; Unity's Clear removes all points of the trail.
        /// </summary>
        public void Clear() { }
    }

    public class Sprite : Object { }

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute
    {
        public readonly string header;
        public HeaderAttribute(string header) { this.header = header; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class TooltipAttribute : Attribute
    {
        public readonly string tooltip;
        public TooltipAttribute(string tooltip) { this.tooltip = tooltip; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class MultilineAttribute : Attribute
    {
        public readonly int lines;
        public MultilineAttribute() : this(3) { }
        public MultilineAttribute(int lines) { this.lines = lines; }
    }

    /// <summary>Android's Java bridge: reached only on Android, so every use throws here.</summary>
    public class AndroidJavaObject : IDisposable
    {
        protected AndroidJavaObject() { }
        public AndroidJavaObject(string className, params object[] args) { throw Unsupported(); }
        public T Call<T>(string methodName, params object[] args) => throw Unsupported();
        public void Call(string methodName, params object[] args) => throw Unsupported();
        public T CallStatic<T>(string methodName, params object[] args) => throw Unsupported();
        public void CallStatic(string methodName, params object[] args) => throw Unsupported();
        public T Get<T>(string fieldName) => throw Unsupported();
        public T GetStatic<T>(string fieldName) => throw Unsupported();
        public void Dispose() { }
        internal static NotSupportedException Unsupported() => new NotSupportedException("AndroidJavaObject: there is no Android runtime here");
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) { throw Unsupported(); }
    }
}

namespace UnityEngine.Audio
{
    /// <summary>Keeps the exposed parameter values set on it.</summary>
    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> mValues = new Dictionary<string, float>();
        /// <summary>
        /// Always returns true and stores any name here; Unity returns false when the mixer has no
        /// exposed parameter of that name.
        /// </summary>
        public bool SetFloat(string name, float value) { mValues[name] = value; return true; }
        public bool GetFloat(string name, out float value) => mValues.TryGetValue(name, out value);
    }
}
