// Stand-in for the Unity engine, not the engine itself: time, input, physics bodies and the
// components that only store what they are told, so the host can show it.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }

        public static float timeScale { get; set; } = 1;
    }

    public enum KeyCode
    {
        A,
        D,
        E,
        Q,
        S,
        W
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended
    }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        public static bool GetKey(KeyCode key) => Engine.keysHeld.Contains(key);

        public static bool GetKeyDown(KeyCode key) => Engine.keysDown.Contains(key);

        public static Touch[] touches => Engine.touches.ToArray();
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);

        public static void LogError(object message) => Console.WriteLine("error: " + message);
    }

    public static class Application
    {
        public static event Action quitting;

        public static void Quit() => quitting?.Invoke();
    }

    public static class LayerMask
    {
        public static int NameToLayer(string layerName) => Array.IndexOf(Engine.layerNames, layerName);
    }

    public static class Physics2D
    {
        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
        {
            Engine.ignoredLayers[layer1, layer2] = ignore;
            Engine.ignoredLayers[layer2, layer1] = ignore;
        }
    }

    public enum ForceMode2D
    {
        Force,
        Impulse
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1;

        // Unit mass: an impulse adds to velocity at once, a force over this frame.
        public void AddForce(Vector2 force, ForceMode2D mode) => velocity += mode == ForceMode2D.Impulse ? force : force * Time.deltaTime;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 size = new Vector2(1, 1);

        public bool IsTouching(Collider2D other) => Engine.Touching(this, other);
    }

    public class CapsuleCollider2D : Collider2D
    {
    }

    public class Collision2D
    {
        public Collider2D collider;

        public GameObject gameObject => collider.gameObject;
    }

    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
        public string sortingLayerName;
    }

    public class Animator : Behaviour
    {
        public readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        public readonly List<string> triggers = new List<string>();
        public string playedState;

        public void SetBool(string name, bool value) => bools[name] = value;

        public bool GetBool(string name) => bools.TryGetValue(name, out bool value) && value;

        public void SetFloat(string name, float value) => floats[name] = value;

        public float GetFloat(string name) => floats.TryGetValue(name, out float value) ? value : 0;

        public void SetTrigger(string name) => triggers.Add(name);

        public void Play(string stateName) => playedState = stateName;
    }

    public class Animation : Behaviour
    {
        /// <summary>
        /// Once played it stays playing, unlike a Unity clip that does not loop.
        /// </summary>
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;
    }

    public class AudioSource : Behaviour
    {
        /// <summary>
        /// Playing stays true until Stop, unlike Unity, where a clip that does not loop stops on
        /// its own at its end.
        /// </summary>
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;

        public void Stop() => isPlaying = false;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
    }
}
