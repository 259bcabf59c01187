// Stand-in for the Unity engine's UI, audio mixer and scene modules and for Cinemachine, not those
// packages themselves: they store what they are told, and scenes switch through Engine.cs.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        readonly List<Action> listeners = new List<Action>();

        public void AddListener(Action call) => listeners.Add(call);

        public void Invoke() => listeners.ForEach(call => call());
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public Color color = Color.white;
        public Sprite sprite;
    }

    public class Button : Behaviour
    {
        public readonly Events.UnityEvent onClick = new Events.UnityEvent();

        public Image image => GetComponent<Image>();
    }

    public class Slider : Behaviour
    {
        public float value;
        public readonly Events.UnityEvent onValueChanged = new Events.UnityEvent();
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> values = new Dictionary<string, float>();

        /// <summary>
        /// Every name is accepted here, while Unity returns false for a parameter the mixer does
        /// not expose.
        /// </summary>
        public bool SetFloat(string name, float value)
        {
            values[name] = value;
            return true;
        }

        public bool GetFloat(string name, out float value) => values.TryGetValue(name, out value);
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
        public string name;
    }

    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) => Engine.pendingScene = sceneBuildIndex;

        public static void LoadScene(string sceneName) => Engine.pendingScene = Engine.buildList.FindIndex(s => s.name == sceneName);

        public static Scene GetActiveScene() => Engine.activeScene;
    }
}

namespace Cinemachine
{
    public struct LensSettings
    {
        public float OrthographicSize;
    }

    public class CinemachineVirtualCamera : MonoBehaviour
    {
        public LensSettings m_Lens;
    }
}
