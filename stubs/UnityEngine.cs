// Stand-in for the Unity engine (UnityEngine): the objects, scripts, maths, assets and services that the game's
// scripts call, kept as plain objects in memory. Nothing is rendered and no sound is heard: what would be seen or
// heard is printed. Engine.cs holds the player loop that drives them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        static bool Dead(Object o)
        {
            return ReferenceEquals(o, null) || o.destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            return Dead(a) || Dead(b) ? Dead(a) && Dead(b) : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return ReferenceEquals(this, other);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override string ToString()
        {
            // Gives just the name, where Unity's Object.ToString adds the type in brackets after
            // it.
            return name;
        }

        internal Object Clone()
        {
            return (Object)MemberwiseClone();
        }

        /// <summary>
        /// Destroys at once: the object leaves its parent and the object list right away, where
        /// Unity waits until the end of the current frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToArray())
                {
                    Destroy(child.gameObject);
                }
                foreach (Component c in go.components)
                {
                    c.destroyed = true;
                }
                if (go.transform.parent != null)
                {
                    go.transform.parent.children.Remove(go.transform);
                }
                Engine.objects.Remove(go);
            }
            else if (obj is Component c)
            {
                c.gameObject.components.Remove(c);
            }
            obj.destroyed = true;
        }

        public static GameObject Instantiate(GameObject original)
        {
            GameObject copy = Engine.Instantiate(original);
            copy.name = original.name + "(Clone)";
            return copy;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject go in Engine.objects)
            {
                if (go.activeInHierarchy)
                {
                    foreach (Component c in go.components)
                    {
                        if (c is T found && (!(c is Behaviour b) || b.enabled))
                        {
                            return found;
                        }
                    }
                }
            }
            return null;
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? ((Component)target).gameObject;
            go.kept = true;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;
        internal List<Component> components = new List<Component>();
        internal bool kept;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.objects.Add(this);
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeSelf { get; internal set; } = true;

        public bool activeInHierarchy
        {
            get { return activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            bool wasActive = activeInHierarchy;
            activeSelf = value;
            if (!wasActive && activeInHierarchy && !Engine.building)
            {
                Engine.Activate(this, false);
            }
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponents<T>()
        {
            return components.OfType<T>().ToArray();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            if (component is MonoBehaviour && activeInHierarchy && !Engine.building)
            {
                Engine.Activate(this, true);
            }
            return component;
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return FindGameObjectsWithTag(tag).FirstOrDefault();
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            // An unknown tag just finds nothing here, where Unity throws for a tag that is not
            // defined.
            return Engine.objects.Where(go => go.activeInHierarchy && go.tag == tag).ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public string tag
        {
            get { return gameObject.tag; }
            set { gameObject.tag = value; }
        }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field: changing it calls no OnEnable or OnDisable, unlike Unity's enabled
        /// property.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awake, started;

        public static void print(object message)
        {
            Console.WriteLine(message);
        }

        public void Invoke(string methodName, float time)
        {
            StartCoroutine(InvokeAfter(methodName, time));
        }

        IEnumerator InvokeAfter(string methodName, float time)
        {
            yield return new WaitForSeconds(time);
            Engine.Send(this, methodName);
        }

        public void StartCoroutine(IEnumerator routine)
        {
            Engine.StartCoroutine(this, routine);
        }
    }

    public class Transform : Component, IEnumerable
    {
        public Vector3 localPosition;
        public Vector3 localEulerAngles;
        internal List<Transform> children = new List<Transform>();

        public Transform parent { get; private set; }

        public Vector3 position
        {
            // Scale is ignored because this stub has none; Unity's world position also applies the
            // parents' scale.
            get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
            set { localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position); }
        }

        public Quaternion rotation
        {
            get { return parent == null ? Quaternion.Euler(localEulerAngles) : parent.rotation * Quaternion.Euler(localEulerAngles); }
            set { localEulerAngles = (parent == null ? value : Quaternion.Inverse(parent.rotation) * value).eulerAngles; }
        }

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            Vector3 worldPosition = position;
            Quaternion worldRotation = rotation;
            if (parent != null)
            {
                parent.children.Remove(this);
            }
            parent = newParent;
            if (parent != null)
            {
                parent.children.Add(this);
            }
            if (worldPositionStays)
            {
                position = worldPosition;
                rotation = worldRotation;
            }
        }

        public IEnumerator GetEnumerator()
        {
            return children.ToArray().GetEnumerator();
        }

        public void LookAt(Transform target)
        {
            Vector3 d = target.position - position;
            double yaw = Math.Atan2(d.x, d.z), pitch = -Math.Atan2(d.y, Math.Sqrt(d.x * d.x + d.z * d.z));
            rotation = Quaternion.Euler(new Vector3((float)(pitch * Mathf.Rad2Deg), (float)(yaw * Mathf.Rad2Deg), 0));
        }

        public void Rotate(Vector3 eulers)
        {
            localEulerAngles = (Quaternion.Euler(localEulerAngles) * Quaternion.Euler(eulers)).eulerAngles;
        }
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static implicit operator Vector3(Vector2 v)
        {
            return new Vector3(v.x, v.y, 0);
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public static readonly Vector3 zero = new Vector3(0, 0, 0);

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }

        public static Vector3 operator *(Vector3 a, float f)
        {
            return new Vector3(a.x * f, a.y * f, a.z * f);
        }

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            return a + (b - a) * Mathf.Clamp01(t);
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
        }
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        public Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        // Unity's order: z, then x, then y.
        public static Quaternion Euler(Vector3 e)
        {
            double h = Mathf.Deg2Rad / 2;
            double cx = Math.Cos(e.x * h), sx = Math.Sin(e.x * h), cy = Math.Cos(e.y * h), sy = Math.Sin(e.y * h), cz = Math.Cos(e.z * h), sz = Math.Sin(e.z * h);
            return new Quaternion((float)(cy * sx * cz + sy * cx * sz), (float)(sy * cx * cz - cy * sx * sz), (float)(cy * cx * sz - sy * sx * cz), (float)(cy * cx * cz + sy * sx * sz));
        }

        public Vector3 eulerAngles
        {
            get
            {
                double sinX = Math.Max(-1, Math.Min(1, 2 * (w * x - y * z)));
                return new Vector3(Angle(Math.Asin(sinX)), Angle(Math.Atan2(2 * (w * y + x * z), 1 - 2 * (x * x + y * y))), Angle(Math.Atan2(2 * (w * z + x * y), 1 - 2 * (x * x + z * z))));
            }
        }

        static float Angle(double radians)
        {
            return (float)((Math.Round(radians * Mathf.Rad2Deg, 4) % 360 + 360) % 360);
        }

        public static Quaternion Inverse(Quaternion q)
        {
            return new Quaternion(-q.x, -q.y, -q.z, q.w);
        }

        public static Quaternion Lerp(Quaternion a, Quaternion b, float t)
        {
            t = Mathf.Clamp01(t);
            float s = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w < 0 ? -t : t;
            Quaternion q = new Quaternion(a.x * (1 - t) + b.x * s, a.y * (1 - t) + b.y * s, a.z * (1 - t) + b.z * s, a.w * (1 - t) + b.w * s);
            float n = (float)Math.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
            return new Quaternion(q.x / n, q.y / n, q.z / n, q.w / n);
        }

        public static Quaternion operator *(Quaternion a, Quaternion b)
        {
            return new Quaternion(a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y, a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x, a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w, a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        }

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            Quaternion r = q * new Quaternion(v.x, v.y, v.z, 0) * Inverse(q);
            return new Vector3(r.x, r.y, r.z);
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public static readonly Color white = new Color(1, 1, 1), red = new Color(1, 0, 0), green = new Color(0, 1, 0), blue = new Color(0, 0, 1);

        public Color(float r, float g, float b, float a = 1)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "RGBA({0:F2}, {1:F2}, {2:F2}, {3:F2})", r, g, b, a);
        }
    }

    public static class Mathf
    {
        public const float Deg2Rad = (float)(Math.PI / 180), Rad2Deg = (float)(180 / Math.PI);

        public static float Round(float f)
        {
            return (float)Math.Round(f);
        }

        public static float Clamp01(float value)
        {
            return Math.Max(0, Math.Min(1, value));
        }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        public static int Range(int min, int max)
        {
            return random.Next(min, max);
        }
    }

    // Blank art: a named asset with nothing behind the name.
    public class Material : Object
    {
        public Material(string name)
        {
            this.name = name;
        }
    }

    public class Sprite : Object
    {
        public Sprite(string name)
        {
            this.name = name;
        }
    }

    public class AudioClip : Object
    {
        public AudioClip(string name)
        {
            this.name = name;
        }
    }

    public class MeshRenderer : Component
    {
        public Material material;
    }

    public class Collider : Component
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            // isPlaying stays true until Stop, even for a clip that does not loop, where Unity
            // reports false once the clip has finished.
            isPlaying = true;
            Debug.Log("[audio] play " + clip);
        }

        public void Stop()
        {
            isPlaying = false;
            Debug.Log("[audio] stop " + clip);
        }

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            // volumeScale is ignored here; Unity scales the shot's volume by it.
            Debug.Log("[audio] one shot " + clip);
        }
    }

    public static class AudioListener
    {
        public static float volume = 1;
        public static bool pause;
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime { get; internal set; }
    }

    // Kept in memory; the host loads them from a file and saves them back.
    public static class PlayerPrefs
    {
        /// <summary>
        /// Ints and strings are kept in separate tables, so one key can hold both; Unity keeps one
        /// value per key.
        /// </summary>
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        static readonly Dictionary<string, string> strings = new Dictionary<string, string>();

        public static int GetInt(string key, int defaultValue = 0)
        {
            return ints.TryGetValue(key, out int value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            ints[key] = value;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return strings.TryGetValue(key, out string value) ? value : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            strings[key] = value;
        }

        public static bool HasKey(string key)
        {
            return ints.ContainsKey(key) || strings.ContainsKey(key);
        }

        public static void DeleteAll()
        {
            ints.Clear();
            strings.Clear();
        }

        public static void Load(string path)
        {
            DeleteAll();
            if (!File.Exists(path))
            {
                return;
            }
            foreach (string[] line in File.ReadAllLines(path).Select(l => l.Split('\t')))
            {
                if (line[0] == "int")
                {
                    ints[line[1]] = int.Parse(line[2]);
                }
                else
                {
                    strings[line[1]] = line[2];
                }
            }
        }

        public static void Save(string path)
        {
            File.WriteAllLines(path, ints.Select(p => "int\t" + p.Key + "\t" + p.Value).Concat(strings.Select(p => "string\t" + p.Key + "\t" + p.Value)));
        }
    }

    public enum TouchPhase
    {
        Moved
    }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 deltaPosition;
    }

    public static class Input
    {
        internal static Touch? touch;

        public static int touchCount
        {
            get { return touch.HasValue ? 1 : 0; }
        }

        public static Touch GetTouch(int index)
        {
            // index is ignored and there is at most one touch, where Unity fails for an index past
            // the touch count.
            return touch.Value;
        }
    }

    public static class Application
    {
        public static string bundleIdentifier = "com.carparking.game";

        public static int loadedLevel
        {
            get { return Engine.activeScene; }
        }

        public static void LoadLevel(string name)
        {
            SceneManagement.SceneManager.LoadScene(name);
        }

        public static void LoadLevel(int index)
        {
            Engine.pendingLoads.Add(index);
        }

        public static void Quit()
        {
            Debug.Log("[quit]");
            Engine.IsQuitting = true;
        }

        public static void OpenURL(string url)
        {
            // Only logs the address, where Unity opens it.
            Debug.Log("[url] " + url);
        }
    }

    public static class Screen
    {
        public static int sleepTimeout;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Resources
    {
        /// <summary>
        /// Empty: nothing is freed, where Unity unloads unreferenced assets and returns an
        /// operation to wait on.
        /// </summary>
        public static void UnloadUnusedAssets()
        {
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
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

    public class HideInInspector : Attribute
    {
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName)
        {
            Engine.pendingLoads.Add(Engine.SceneIndex(sceneName));
        }

        public static Scene GetActiveScene()
        {
            return new Scene { name = Engine.SceneName(Engine.activeScene) };
        }
    }
}
