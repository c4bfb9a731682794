// A stand-in for the Unity engine: objects, components, input, coroutines and the frame that the host runs. It draws nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        // The active objects of the loaded scene that hold a T.
        public static T[] FindObjectsOfType<T>() => GameObject.scene.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<T>()).ToArray();
    }

    public class GameObject : Object
    {
        internal static List<GameObject> scene = new List<GameObject>();
        internal List<Component> components = new List<Component>();

        public Transform transform;
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name)
        {
            this.name = name;
            scene.Add(this);
            transform = AddComponent<Transform>();
        }

        public void SetActive(bool value) => activeSelf = value;
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public static GameObject Find(string name) => scene.Find(o => o.name == name && o.activeSelf);
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        bool started = false;
        List<(IEnumerator routine, float time, int frame)> routines = new List<(IEnumerator, float, int)>();

        // Runs the coroutine up to its first yield at once, as Unity does.
        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                // Any yielded value other than WaitForSeconds resumes on the next frame, unlike
                // Unity, where a yielded nested coroutine is waited for until it ends.
                WaitForSeconds wait = routine.Current as WaitForSeconds;
                routines.Add((routine, Time.time + (wait == null ? 0.0f : wait.seconds), Time.frameCount));
            }
        }

        void call(string method) => GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);

        // One frame: Start once on each new behaviour, Update on each, then the coroutines that are due.
        public static void RunFrame()
        {
            ++Time.frameCount;
            Time.time += Time.deltaTime;
            foreach (MonoBehaviour behaviour in FindObjectsOfType<MonoBehaviour>().Where(b => b.started == false))
            {
                behaviour.started = true;
                behaviour.call("Start");
            }
            foreach (MonoBehaviour behaviour in FindObjectsOfType<MonoBehaviour>())
            {
                behaviour.call("Update");
            }
            foreach (MonoBehaviour behaviour in FindObjectsOfType<MonoBehaviour>())
            {
                foreach (var entry in behaviour.routines.ToArray().Where(r => r.frame < Time.frameCount && r.time <= Time.time))
                {
                    behaviour.routines.Remove(entry);
                    behaviour.StartCoroutine(entry.routine);
                }
            }
            Input.endFrame();
        }
    }

    public class Transform : Component
    {
        public Transform parent;
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1.0f, 1.0f, 1.0f);

        public Vector3 position
        {
            // The parent's scale is ignored, unlike Unity, where a parent's localScale also scales
            // its children's positions.
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }
    }

    public struct Vector2
    {
        public float x, y;
        public static Vector2 zero => new Vector2();
        public static implicit operator Vector2(Vector3 v) => new Vector2 { x = v.x, y = v.y };
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a) => (this.r, this.g, this.b, this.a) = (r, g, b, a);
    }

    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class Material : Object
    {
        Dictionary<string, float> values = new Dictionary<string, float>();
        public void SetFloat(string name, float value) => values[name] = value;
    }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
        public Color color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
        public Material material = new Material();
        public string sortingLayerName = "Default";
    }

    // The stand-in's speaker: each sound is printed.
    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip) => Console.WriteLine("sound " + clip.name);
    }

    public class Collider2D : Behaviour
    {
    }

    // 1 x 1, centred on its transform.
    public class BoxCollider2D : Collider2D
    {
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
    }

    /// <summary>
    /// RaycastAll ignores its direction argument, unlike Unity, which casts a ray along it, and it
    /// reports only BoxCollider2D hits at the origin point.
    /// </summary>
    public static class Physics2D
    {
        // The enabled box colliders of active objects that hold the point.
        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction) => Object.FindObjectsOfType<BoxCollider2D>()
            .Where(c => c.enabled && Math.Abs(origin.x - c.transform.position.x) <= 0.5f && Math.Abs(origin.y - c.transform.position.y) <= 0.5f)
            .Select(c => new RaycastHit2D { collider = c }).ToArray();
    }

    // The screen is measured in world units from the camera's centre.
    public class Camera : Behaviour
    {
        public static Camera main => FindObjectsOfType<Camera>().FirstOrDefault();
        public Vector3 ScreenToWorldPoint(Vector3 position) => transform.position + position;
        public Vector3 WorldToScreenPoint(Vector3 position) => position - transform.position;
    }

    public static class Input
    {
        static bool down, held, up;
        public static Vector3 mousePosition;

        /// <summary>
        /// The button argument is ignored, unlike Unity, where each button number has its own
        /// state.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => down;
        public static bool GetMouseButton(int button) => held;
        public static bool GetMouseButtonUp(int button) => up;

        // The press that is held is forgotten until the next one.
        public static void ResetInputAxes() => down = held = up = false;

        public static void Press(Vector3 position)
        {
            mousePosition = position;
            down = held = true;
        }

        public static void Release()
        {
            held = false;
            up = true;
        }

        internal static void endFrame() => down = up = false;
    }

    public static class Time
    {
        public static float deltaTime = 1.0f / 30.0f;
        internal static float time = 0.0f;
        internal static int frameCount = 0;
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    // Art and sound are blank placeholders: an asset is its path.
    public static class Resources
    {
        /// <summary>
        /// Never returns null, unlike Unity, which returns null for a path that has no asset.
        /// </summary>
        public static T Load<T>(string path) where T : Object, new() => new T { name = path };
    }

    // Keeps its values as key=value lines in FilePath.
    public static class PlayerPrefs
    {
        public static string FilePath = "PlayerPrefs.txt";
        static string loadedPath;
        static Dictionary<string, int> values;

        static Dictionary<string, int> load()
        {
            if (loadedPath != FilePath)
            {
                loadedPath = FilePath;
                values = File.Exists(FilePath) ? File.ReadAllLines(FilePath).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new Dictionary<string, int>();
            }
            return values;
        }

        public static int GetInt(string key) => load().GetValueOrDefault(key);
        public static void SetInt(string key, int value) => load()[key] = value;
        public static void Save() => File.WriteAllLines(FilePath, load().Select(p => p.Key + "=" + p.Value));
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    public static class SceneManager
    {
        static Scene activeScene;

        public static Scene GetActiveScene() => activeScene;

        // Unloads every object of the loaded scene. The stage scenes are not part of this program.
        public static void LoadScene(int sceneBuildIndex)
        {
            // Objects are cleared at once, unlike Unity, where a scene load completes in the
            // following frame.
            GameObject.scene.Clear();
            activeScene.buildIndex = sceneBuildIndex;
        }
    }
}
