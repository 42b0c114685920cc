// Stand-in for Unity's animation, sound, particles and renderers, which only record their state
// (nothing is drawn or heard), and for the small types around them: events, attributes, enums.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    // Bool parameters; a trigger stays set; Play keeps the state's name.
    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> parameters = new Dictionary<string, bool>();
        public string state { get; private set; }

        public bool GetBool(string name) => parameters.TryGetValue(name, out bool value) && value;
        public void SetBool(string name, bool value) => parameters[name] = value;
        public void SetTrigger(string name) => parameters[name] = true;
        public void Play(string stateName) => state = stateName;
    }

    public class AudioSource : Behaviour
    {
        public float pitch = 1, volume = 1;
        public bool isPlaying { get; private set; }

        /// <summary>
        /// isPlaying stays true until Stop. Unity's turns false when a non-looping clip ends.
        /// </summary>
        public void Play() => isPlaying = true;
        /// <summary>
        /// The delay is ignored: the source counts as playing at once, where Unity starts it after
        /// delay seconds.
        /// </summary>
        public void PlayDelayed(float delay) => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;
    }

    public class Material
    {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        public void SetFloat(string name, float value) => floats[name] = value;
        public float GetFloat(string name) => floats.TryGetValue(name, out float value) ? value : 0;
    }

    public class Renderer : Behaviour
    {
        public Material material { get; } = new Material();
    }

    public class SpriteRenderer : Renderer
    {
        public Color color = Color.white;
    }

    public class TrailRenderer : Renderer { }

    public class LineRenderer : Renderer
    {
        Vector3[] positions = new Vector3[0];

        public int positionCount { get => positions.Length; set => Array.Resize(ref positions, value); }
        public void SetPositions(Vector3[] positions) => Array.Copy(positions, this.positions, Math.Min(positions.Length, positionCount));
        public Vector3 GetPosition(int index) => positions[index];
    }

    // Scaled time.
    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public struct Touch
    {
        public TouchPhase phase { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended }
    public enum KeyCode { Space = 32, Mouse0 = 323 }
    public enum Space { World, Self }
    public enum LogType { Error, Warning, Log }
    public enum DeviceOrientation { Unknown, Portrait, LandscapeLeft, LandscapeRight }
    public enum ScreenOrientation { Unknown, Portrait }

    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public class SerializeField : Attribute { }

    public class ExecuteInEditMode : Attribute { }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        UnityAction calls;

        public void AddListener(UnityAction call) => calls += call;
        public void Invoke() => calls?.Invoke();
    }
}
