// Stands in for the Unity engine (UnityEngine): only the members that the game's scripts, the host and the tests call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine.UI;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// Removes the object at once and leaves its children in the scene; Unity destroys the
        /// children too and only after the current Update loop.
        /// </summary>
        public static void Destroy(GameObject obj) => Engine.objects.Remove(obj);

        public static void DontDestroyOnLoad(GameObject target) => target.persistent = true;

        public static T FindObjectOfType<T>() where T : Component => FindObjectsOfType<T>().FirstOrDefault();

        public static T[] FindObjectsOfType<T>() where T : Component =>
            Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();

        // Copies the object and its components with their field values; a button listener that called
        // a component of the original calls the copy's.
        public static GameObject Instantiate(GameObject original, Transform parent)
        {
            // Components are shallow copies, so reference fields other than a button's onClick are
            // shared, and children are not copied; Unity gives the copy its own serialized lists
            // and arrays and copies the children too.
            var copy = new GameObject(original.name + "(Clone)", false);
            copy.components.Clear();
            foreach (var c in original.components)
            {
                var k = (Component)c.MemberwiseCopy();
                k.gameObject = copy;
                copy.components.Add(k);
            }
            copy.transform.parent = parent;
            foreach (var b in copy.components.OfType<Button>())
                b.onClick = b.onClick.Copy(original.components, copy.components);
            Engine.objects.Add(copy);
            foreach (var c in copy.components) Engine.Send(c, "Awake");
            return copy;
        }

        internal object MemberwiseCopy() => MemberwiseClone();
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool persistent;
        private bool active = true;

        // A GameObject made outside the scene (a prefab kept aside) never runs itself.
        public GameObject(string name, bool inScene = true)
        {
            this.name = name;
            components.Add(new Transform { gameObject = this });
            if (inScene) Engine.objects.Add(this);
        }

        public Transform transform => (Transform)components[0];
        public GameObject gameObject => this;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Only flips the flag: no OnEnable or OnDisable is sent, and a component added while
        /// inactive never gets Awake, whereas Unity calls it on first activation.
        /// </summary>
        public void SetActive(bool value) => active = value;

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            if (Engine.objects.Contains(this) && activeInHierarchy) Engine.Send(c, "Awake");
            return c;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Transform parent;
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public void StartCoroutine(IEnumerator routine) => Engine.Step(new Engine.Routine { owner = this, steps = routine });
    }

    public record struct Vector3(float x, float y, float z);

    public record struct Vector2(float x, float y)
    {
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
    }

    public record struct Color32(byte r, byte g, byte b, byte a);

    public class Sprite : Object { }

    public class AudioClip : Object { }

    public class ScriptableObject : Object { }

    // The stand-in's speaker: playing prints the clip's name.
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public void Play() => Console.WriteLine("sound: " + clip.name);
    }

    public class SerializeField : Attribute { }

    public class CreateAssetMenuAttribute : Attribute
    {
        public string fileName;
        public string menuName;
    }

    public class WaitForSeconds
    {
        public readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public static class Time
    {
        /// <summary>
        /// Fixed at 1/64 second, where Unity's varies each frame.
        /// </summary>
        public static float deltaTime => 1 / 64f;
    }

    public static class Random
    {
        private static readonly System.Random random = new System.Random();
        public static int Range(int min, int max) => random.Next(min, max);
    }

    public static class Application
    {
        public static bool quit;
        public static void Quit() => quit = true;

        public static string persistentDataPath => Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH")
            ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "unity-standin");
    }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier =>
            File.Exists("/etc/machine-id") ? File.ReadAllText("/etc/machine-id").Trim() : Environment.MachineName;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    // Screen and world coordinates are the same.
    public class Camera
    {
        public static readonly Camera main = new Camera();
        public Vector3 ScreenToWorldPoint(Vector3 position) => position;
    }

    public static class Input
    {
        public static Vector3 mousePosition;
        public static bool held, released;
        public static bool GetMouseButton(int button) => held;
        public static bool GetMouseButtonUp(int button) => released;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public float radius = 40;

        internal bool Holds(Vector3 p, float margin = 0)
        {
            float dx = p.x - transform.position.x, dy = p.y - transform.position.y;
            return dx * dx + dy * dy < (radius + margin) * (radius + margin);
        }
    }

    public class CircleCollider2D : Collider2D { }

    public static class Physics2D
    {
        public static Collider2D OverlapPoint(Vector2 point) =>
            Object.FindObjectsOfType<Collider2D>().FirstOrDefault(c => c.enabled && c.Holds(point));
    }
}
