// Stand-in for the Unity engine's player loop, not the engine itself: the build list, scene
// switching, the script lifecycle, fixed frames, box-overlap triggers and collisions, and input.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Engine
    {
        public const float frameSeconds = 1f / 60f;

        public static readonly HashSet<KeyCode> keysHeld = new HashSet<KeyCode>();
        public static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        public static readonly List<Touch> touches = new List<Touch>();
        public static readonly string[] layerNames = new string[32];
        public static float time;
        public static int sceneLoads;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(string name, Action build)> buildList = new List<(string, Action)>();
        internal static readonly bool[,] ignoredLayers = new bool[32, 32];
        internal static Scene activeScene;
        internal static int pendingScene = -1;

        static readonly List<(Object target, float seconds)> delayed = new List<(Object, float)>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        static List<(Collider2D a, Collider2D b)> contacts = new List<(Collider2D, Collider2D)>();
        static bool building;

        // Starts a new game: no objects, scenes, layers, input or pending work.
        public static void Reset()
        {
            objects.Clear();
            buildList.Clear();
            delayed.Clear();
            contacts.Clear();
            keysHeld.Clear();
            keysDown.Clear();
            touches.Clear();
            Array.Clear(layerNames);
            Array.Clear(ignoredLayers);
            Time.timeScale = 1;
            time = 0;
            sceneLoads = 0;
            pendingScene = -1;
            Random.source = new System.Random(1);
        }

        public static void AddScene(string name, Action build) => buildList.Add((name, build));

        public static void LoadFirstScene() => SwitchScene(0);

        // A template is copied by Instantiate and is not itself part of any scene.
        public static void Template(GameObject template) => objects.RemoveAll(o => template.Tree().Contains(o));

        // A click reaches the listeners only while the button is enabled and active in the hierarchy.
        public static bool Click(Button button)
        {
            if (!button || !button.enabled || !button.gameObject.activeInHierarchy)
            {
                return false;
            }
            button.onClick.Invoke();
            return true;
        }

        public static void Frame()
        {
            // Every frame lasts exactly 1/60 s times timeScale here, while Unity's deltaTime
            // follows the real time between frames.
            Time.deltaTime = frameSeconds * Time.timeScale;
            time += Time.deltaTime;
            foreach (MonoBehaviour script in Scripts())
            {
                StartIfDue(script);
            }
            foreach (MonoBehaviour script in Scripts())
            {
                StartIfDue(script);
                if (script.IsOn)
                {
                    // Only Update is sent. Unity also sends FixedUpdate and LateUpdate, which no
                    // script gets here.
                    Send(script, "Update");
                }
            }
            foreach (Rigidbody2D body in Find<Rigidbody2D>().ToArray())
            {
                // Velocity alone moves a body. gravityScale is never applied and overlaps never
                // push bodies apart, unlike Unity's physics.
                body.transform.position += (Vector3)(body.velocity * Time.deltaTime);
            }
            UpdateContacts();
            for (int i = delayed.Count - 1; i >= 0; i--)
            {
                delayed[i] = (delayed[i].target, delayed[i].seconds - Time.deltaTime);
                if (delayed[i].seconds <= 0)
                {
                    Destroy(delayed[i].target);
                    delayed.RemoveAt(i);
                }
            }
            keysDown.Clear();
            touches.RemoveAll(t => t.phase == TouchPhase.Ended);
            for (int i = 0; i < touches.Count; i++)
            {
                touches[i] = new Touch { fingerId = touches[i].fingerId, position = touches[i].position, phase = TouchPhase.Stationary };
            }
            if (pendingScene >= 0)
            {
                SwitchScene(pendingScene);
            }
        }

        internal static IEnumerable<T> Find<T>() where T : Object
        {
            foreach (GameObject o in objects.Where(o => o.activeInHierarchy).ToArray())
            {
                if (o is T found)
                {
                    yield return found;
                }
                foreach (T component in o.components.OfType<T>().Where(c => !c.IsDestroyed))
                {
                    yield return component;
                }
            }
        }

        // Delivers Awake, OnEnable and OnDisable to the scripts below root that are due them.
        internal static void Refresh(GameObject root)
        {
            if (building || !objects.Contains(root))
            {
                return;
            }
            foreach (MonoBehaviour script in root.Tree().SelectMany(o => o.components.OfType<MonoBehaviour>()).ToArray())
            {
                if (script.IsDestroyed)
                {
                    continue;
                }
                if (script.gameObject.activeInHierarchy && !script.awoken)
                {
                    script.awoken = true;
                    Send(script, "Awake");
                }
                if (script.IsOn != script.onEnabled)
                {
                    script.onEnabled = !script.onEnabled;
                    Send(script, script.onEnabled ? "OnEnable" : "OnDisable");
                }
            }
        }

        /// <summary>
        /// Removal takes effect at once here, while Unity's Destroy waits until the end of the
        /// current frame.
        /// </summary>
        internal static void Destroy(Object target)
        {
            if (target is Component component)
            {
                component.destroyed = true;
                component.gameObject.components.Remove(component);
                return;
            }
            target.destroyed = true;
            if (target is GameObject gameObject)
            {
                foreach (GameObject o in gameObject.Tree().ToArray())
                {
                    o.destroyed = true;
                    objects.Remove(o);
                    foreach (MonoBehaviour script in o.components.OfType<MonoBehaviour>().Where(s => s.onEnabled))
                    {
                        script.onEnabled = false;
                        Send(script, "OnDisable");
                    }
                }
                gameObject.transform.parent?.children.Remove(gameObject.transform);
            }
        }

        internal static void DestroyLater(Object target, float seconds) => delayed.Add((target, seconds));

        // Copies the template's objects, components and field values; references inside the
        // template point to the copies.
        internal static GameObject Instantiate(GameObject template)
        {
            Dictionary<Object, Object> copies = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject copy = Copy(template, null, copies);
            foreach (Component component in copies.Values.OfType<Component>())
            {
                for (Type type = component.GetType(); type != typeof(Component); type = type.BaseType)
                {
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (field.GetValue(component) is Object value && copies.TryGetValue(value, out Object replacement))
                        {
                            field.SetValue(component, replacement);
                        }
                    }
                }
            }
            copy.active = true;
            Refresh(copy);
            return copy;
        }

        static GameObject Copy(GameObject original, Transform parent, Dictionary<Object, Object> copies)
        {
            GameObject copy = new GameObject(original.name) { layer = original.layer, active = original.active };
            copy.transform.SetParent(parent);
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localScale = original.transform.localScale;
            copy.transform.rotation = original.transform.rotation;
            copies[original] = copy;
            foreach (Component component in original.components)
            {
                Component clone = (Component)component.Copy();
                clone.gameObject = copy;
                if (clone is MonoBehaviour script)
                {
                    script.awoken = script.onEnabled = script.started = false;
                }
                copy.components.Add(clone);
                copies[component] = clone;
            }
            foreach (Transform child in original.transform.children)
            {
                Copy(child.gameObject, copy.transform, copies);
            }
            return copy;
        }

        static void SwitchScene(int index)
        {
            pendingScene = -1;
            sceneLoads++;
            foreach (GameObject o in objects.Where(o => o.transform.parent == null && !o.kept).ToArray())
            {
                Destroy(o);
            }
            delayed.RemoveAll(d => d.target.IsDestroyed);
            activeScene = new Scene { buildIndex = index, name = buildList[index].name };
            int first = objects.Count;
            building = true;
            buildList[index].build();
            building = false;
            foreach (GameObject o in objects.Skip(first).Where(o => o.transform.parent == null).ToArray())
            {
                Refresh(o);
            }
        }

        static void StartIfDue(MonoBehaviour script)
        {
            if (script.IsOn && !script.started)
            {
                script.started = true;
                Send(script, "Start");
            }
        }

        static IEnumerable<MonoBehaviour> Scripts() => objects.ToArray().SelectMany(o => o.components.OfType<MonoBehaviour>().ToArray());

        internal static bool Touching(Collider2D a, Collider2D b)
        {
            if (!IsLive(a) || !IsLive(b) || ignoredLayers[a.gameObject.layer, b.gameObject.layer])
            {
                return false;
            }
            Rigidbody2D bodyA = a.GetComponentInParent<Rigidbody2D>();
            Rigidbody2D bodyB = b.GetComponentInParent<Rigidbody2D>();
            Vector3 gap = a.transform.position - b.transform.position;
            // Every collider is an axis-aligned box of its size centred on its object. Scale,
            // rotation and capsule shape are ignored here, unlike in Unity.
            return (bodyA || bodyB) && bodyA != bodyB
                && Math.Abs(gap.x) < (a.size.x + b.size.x) / 2
                && Math.Abs(gap.y) < (a.size.y + b.size.y) / 2;
        }

        static bool IsLive(Collider2D c) => c && c.enabled && c.gameObject.activeInHierarchy;

        static void UpdateContacts()
        {
            Collider2D[] colliders = Find<Collider2D>().ToArray();
            List<(Collider2D a, Collider2D b)> now = new List<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Length; i++)
            {
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    if (Touching(colliders[i], colliders[j]))
                    {
                        now.Add((colliders[i], colliders[j]));
                    }
                }
            }
            foreach ((Collider2D a, Collider2D b) in now)
            {
                bool trigger = a.isTrigger || b.isTrigger;
                bool stays = contacts.Contains((a, b));
                if (trigger)
                {
                    SendAll(a, stays ? "OnTriggerStay2D" : "OnTriggerEnter2D", b);
                    SendAll(b, stays ? "OnTriggerStay2D" : "OnTriggerEnter2D", a);
                }
                else if (!stays)
                {
                    SendAll(a, "OnCollisionEnter2D", new Collision2D { collider = b });
                    SendAll(b, "OnCollisionEnter2D", new Collision2D { collider = a });
                }
            }
            foreach ((Collider2D a, Collider2D b) in contacts.Except(now))
            {
                if ((a.isTrigger || b.isTrigger) && !a.IsDestroyed && !b.IsDestroyed)
                {
                    SendAll(a, "OnTriggerExit2D", b);
                    SendAll(b, "OnTriggerExit2D", a);
                }
            }
            contacts = now;
        }

        // Sends to the scripts on the collider's object while it is active.
        static void SendAll(Collider2D target, string message, object argument)
        {
            foreach (MonoBehaviour script in target.gameObject.components.OfType<MonoBehaviour>().ToArray())
            {
                if (target.gameObject.activeInHierarchy && !target.gameObject.IsDestroyed)
                {
                    Send(script, message, argument);
                }
            }
        }

        // Messages are found by name on each script, public or private.
        static void Send(MonoBehaviour script, string message, params object[] arguments)
        {
            Type type = script.GetType();
            if (!messages.TryGetValue((type, message), out MethodInfo method))
            {
                for (Type t = type; method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == message && m.GetParameters().Length == arguments.Length);
                }
                messages[(type, message)] = method;
            }
            try
            {
                method?.Invoke(script, arguments);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(type.Name + "." + message + ": " + e.InnerException);
            }
        }
    }
}
