// Stand-in for the Unity engine: keeps the state the scripts set and runs them frame by frame, with no rendering, audio output or physics.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class GameObject
    {
        private readonly List<Component> components = new List<Component>();

        public string tag;
        public readonly Transform transform;

        public GameObject()
        {
            transform = AddComponent<Transform>();
            PlayerLoop.scene.Add(this);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            var component = (Component)Activator.CreateInstance(componentType);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        internal IEnumerable<MonoBehaviour> Scripts()
        {
            return components.OfType<MonoBehaviour>();
        }

        public void SendMessage(string methodName, object value)
        {
            foreach (var script in Scripts())
            {
                // Unity by default logs an error when no script has the method, and it also calls
                // non-public methods. This stub finds public methods only and skips a missing
                // receiver silently.
                script.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public)?.Invoke(script, new[] { value });
            }
        }
    }

    public class Component
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public void StartCoroutine(IEnumerator routine)
        {
            PlayerLoop.Resume(routine);
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class Transform : Component
    {
        public Vector3 localEulerAngles { get; private set; }

        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            // Unity rotates in local space and reports localEulerAngles wrapped into 0 to 360.
            // This stub only adds each angle, so a turn of -90 reads -90 rather than 270.
            localEulerAngles = new Vector3(localEulerAngles.x + xAngle, localEulerAngles.y + yAngle, localEulerAngles.z + zAngle);
        }
    }

    public class AudioSource : Component
    {
        private float playedAt;

        public float volume = 1f;
        public bool isPlaying { get; private set; }
        public float time => isPlaying ? Time.time - playedAt : 0f;

        public void Play()
        {
            isPlaying = true;
            playedAt = Time.time;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public class Animator : Component
    {
        public string state { get; private set; }

        public void Play(string stateName)
        {
            state = stateName;
        }
    }

    public class Renderer : Component
    {
        public Material material = new Material();
    }

    public class Material
    {
        public Vector2 mainTextureOffset;
    }

    public class Collider : Component
    {
    }

    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2})", x, y);
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
        }
    }

    public enum KeyCode
    {
        E = 101
    }

    public static class Input
    {
        internal static KeyCode[] released = new KeyCode[0];

        public static bool GetKeyUp(KeyCode key)
        {
            return released.Contains(key);
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
    }

    // Unity runs its frames itself; this one call stands in for a frame of that loop.
    public static class PlayerLoop
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        private static readonly Dictionary<IEnumerator, float> waiting = new Dictionary<IEnumerator, float>();

        public static void Frame(float deltaTime, params KeyCode[] releasedKeys)
        {
            Time.time += deltaTime;
            Input.released = releasedKeys;
            var scripts = scene.ToList().SelectMany(gameObject => gameObject.Scripts()).ToList();
            foreach (var script in scripts.Where(script => !script.started))
            {
                script.started = true;
                Call(script, "Start");
            }
            foreach (var script in scripts)
            {
                Call(script, "Update");
            }
            foreach (var routine in waiting.Where(wait => wait.Value <= Time.time).Select(wait => wait.Key).ToList())
            {
                Resume(routine);
            }
        }

        private static void Call(MonoBehaviour script, string methodName)
        {
            script.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)?.Invoke(script, null);
        }

        internal static void Resume(IEnumerator routine)
        {
            waiting.Remove(routine);
            if (routine.MoveNext())
            {
                // Every yielded value is cast to WaitForSeconds here, so a yield of null throws
                // InvalidCastException, whereas Unity resumes a null yield on the next frame.
                waiting[routine] = Time.time + ((WaitForSeconds)routine.Current).seconds;
            }
        }
    }
}
