// Stand-in for the Unity engine's player loop, time, scenes and small services (Application,
// PlayerPrefs, Screen, Debug, LayerMask, the Inspector attributes). Engine.Run is the host hook
// that plays frames; it is not Unity API.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 0.02f;
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static List<Object> doomed = new List<Object>();

        // Plays frames of 0.02 s for that long: Start, FixedUpdate (while time runs), Update,
        // coroutines, then the end of the frame (destroys, a pending scene load). What the host
        // did since the last frame counts as done in that frame, so its end-of-frame work comes first.
        public static void Run(float seconds)
        {
            EndOfFrame();
            // Each played frame counts as 0.02 s times timeScale and calls FixedUpdate at most
            // once. In Unity, deltaTime follows the measured frame time, and FixedUpdate runs on
            // its own fixed step, zero or more times a frame.
            for (int frame = (int)Math.Ceiling(seconds / FrameTime - 0.001); frame > 0; frame--)
            {
                Time.deltaTime = FrameTime * Time.timeScale;
                Time.now += Time.deltaTime;
                foreach (MonoBehaviour m in Scripts())
                {
                    if (Live(m) && !m.started)
                    {
                        m.started = true;
                        m.Call("Start");
                    }
                }
                if (Time.timeScale > 0)
                {
                    foreach (MonoBehaviour m in Scripts())
                    {
                        if (Live(m) && m.started) m.Call("FixedUpdate");
                    }
                }
                foreach (MonoBehaviour m in Scripts())
                {
                    if (Live(m) && m.started) m.Call("Update");
                }
                foreach (Coroutine c in coroutines.ToArray())
                {
                    if (coroutines.Contains(c) && Time.now >= c.wakeAt - 0.0001) Step(c);
                }
                EndOfFrame();
            }
        }

        static void EndOfFrame()
        {
            foreach (Object o in doomed.ToArray())
            {
                DestroyNow(o);
            }
            doomed.Clear();
            SceneManagement.SceneManager.Switch();
        }

        static List<MonoBehaviour> Scripts()
        {
            List<MonoBehaviour> scripts = new List<MonoBehaviour>();
            foreach (GameObject g in objects)
            {
                foreach (Component c in g.components)
                {
                    if (c is MonoBehaviour) scripts.Add((MonoBehaviour)c);
                }
            }
            return scripts;
        }

        static bool Live(MonoBehaviour m)
        {
            return !m.destroyed && m.enabled && m.gameObject.activeInHierarchy;
        }

        internal static void Step(Coroutine c)
        {
            bool more;
            try
            {
                more = c.routine.MoveNext();
            }
            catch (Exception e)
            {
                Report(e);
                more = false;
            }
            if (!more)
            {
                coroutines.Remove(c);
                return;
            }
            WaitForSeconds wait = c.routine.Current as WaitForSeconds;
            c.wakeAt = Time.now + (wait != null ? wait.seconds : 0);
        }

        internal static void Report(Exception e)
        {
            Console.Error.WriteLine(e);
        }

        /// <summary>
        /// No OnDestroy message is sent here, where Unity sends one to the scripts of an object
        /// that had been active; deactivation still sends OnDisable.
        /// </summary>
        internal static void DestroyNow(Object obj)
        {
            if ((object)obj == null || obj.destroyed)
            {
                return;
            }
            GameObject g = obj as GameObject;
            if ((object)g == null)
            {
                Component c = (Component)obj;
                if (c is MonoBehaviour) ((MonoBehaviour)c).StopAllCoroutines();
                c.gameObject.components.Remove(c);
                c.destroyed = true;
                return;
            }
            if (g.activeInHierarchy) g.Activated(false);
            if (g.transform.parent != null) g.transform.parent.children.Remove(g.transform);
            Bury(g);
        }

        static void Bury(GameObject g)
        {
            foreach (Transform child in g.transform.children)
            {
                Bury(child.gameObject);
            }
            foreach (Component c in g.components)
            {
                c.destroyed = true;
            }
            g.destroyed = true;
            objects.Remove(g);
        }

        // Serialized fields left null get an empty instance, as the Inspector gives them.
        internal static void Fill(Component c)
        {
            foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                Type t = f.FieldType;
                if (f.GetValue(c) != null || !(f.IsPublic || f.IsDefined(typeof(SerializeField), false)))
                {
                    continue;
                }
                if (t == typeof(string))
                {
                    f.SetValue(c, string.Empty);
                }
                else if (t.IsArray)
                {
                    f.SetValue(c, Array.CreateInstance(t.GetElementType(), 0));
                }
                else if (t.IsClass && t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Object).IsAssignableFrom(t) && t.GetConstructor(Type.EmptyTypes) != null)
                {
                    f.SetValue(c, Activator.CreateInstance(t));
                }
            }
        }
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime;
        internal static double now;
    }

    public static class Screen
    {
        // There is no display here.
        public static void SetResolution(int width, int height, bool fullscreen)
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

    public static class Application
    {
        public static int loadedLevel
        {
            // Unity gives the index from the build settings; here it is the order of first load,
            // and -1 before any scene has loaded.
            get { return SceneManagement.SceneManager.loaded.IndexOf(SceneManagement.SceneManager.GetActiveScene().name); }
        }

        public static void LoadLevel(int index)
        {
            SceneManagement.SceneManager.LoadScene(SceneManagement.SceneManager.loaded[index]);
        }

        // No browser here: the address is printed.
        public static void OpenURL(string url)
        {
            Console.WriteLine("OpenURL " + url);
        }
    }

    // Kept in memory for the run.
    public static class PlayerPrefs
    {
        static Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key)
        {
            return GetInt(key, 0);
        }

        public static int GetInt(string key, int defaultValue)
        {
            int value;
            return ints.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            ints[key] = value;
        }

        public static void DeleteAll()
        {
            ints.Clear();
        }
    }

    public struct LayerMask
    {
        static Dictionary<string, int> layers = new Dictionary<string, int> { { "Default", 0 } };

        // Each new name gets the next user layer, from 8.
        public static int NameToLayer(string layerName)
        {
            int layer;
            if (!layers.TryGetValue(layerName, out layer))
            {
                // The first new name gets 1 + 7 = 8, the next 9; Unity instead gives -1 for a name
                // not defined in its layer settings.
                layer = layers[layerName] = layers.Count + 7;
            }
            return layer;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    // A load takes effect at the end of the frame; scenes are numbered in the order first loaded.
    public static class SceneManager
    {
        static string active = string.Empty;
        static string pending;
        internal static List<string> loaded = new List<string>();

        public static void LoadScene(string sceneName)
        {
            pending = sceneName;
        }

        public static Scene GetActiveScene()
        {
            return new Scene { name = active };
        }

        // Destroys every root object that DontDestroyOnLoad does not keep.
        internal static void Switch()
        {
            if (pending == null)
            {
                return;
            }
            foreach (GameObject g in Engine.objects.ToArray())
            {
                if (!g.keep && (object)g.transform.parent == null) Engine.DestroyNow(g);
            }
            active = pending;
            pending = null;
            if (!loaded.Contains(active)) loaded.Add(active);
        }
    }
}
