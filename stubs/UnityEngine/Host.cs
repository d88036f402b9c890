// Stand-in for the Unity engine: the frame loop, scenes, coroutines, invokes and the calls that let
// a host program play the part of the Unity player (scenes, prefabs, input, output).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal object current;
        internal int frame;
        internal float time, realtime;
        internal bool done;
    }

    public class YieldInstruction
    {
    }

    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitForSecondsRealtime : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSecondsRealtime(float time) { seconds = time; }
    }

    public class WaitUntil : YieldInstruction
    {
        internal readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
    }

    internal sealed class Invocation
    {
        internal MonoBehaviour owner;
        internal string method;
        internal float due, rate;
        internal bool cancelled;
    }

    public static class Host
    {
        const float Epsilon = 1e-4f;

        // Where the engine prints its lines: scene loads, sounds, music and Debug lines.
        public static TextWriter Output = Console.Out;
        // Layer names by index, as the project's settings would give them.
        public static readonly string[] layerNames = new string[32];

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        internal static string activeScene = string.Empty;
        internal static string sceneToLoad;
        internal static int frame;
        static int building;

        // Forgets every object, scene, coroutine, input and setting, for a fresh start.
        public static void Reset()
        {
            foreach (GameObject go in objects)
            {
                go.destroyed = true;
                go.components.ForEach(c => c.destroyed = true);
            }
            objects.Clear();
            coroutines.Clear();
            invokes.Clear();
            destroys.Clear();
            scenes.Clear();
            Array.Clear(layerNames, 0, layerNames.Length);
            activeScene = string.Empty;
            sceneToLoad = null;
            frame = 0;
            building = 0;
            Time.Reset();
            Input.Reset();
            Physics2D.contacts.Clear();
            Random.generator = new System.Random(1);
            PlayerPrefs.values = null;
        }

        public static void AddScene(string name, Action builder)
        {
            scenes[name] = builder;
        }

        // Loads the first scene at once, as the player does on start.
        public static void Start(string scene)
        {
            LoadNow(scene);
        }

        // A GameObject in no scene: it gets no Awake, Start or Update and is not found by Find,
        // until Instantiate copies it into the active scene.
        public static GameObject Prefab(string name)
        {
            return new GameObject(name) { prefab = true };
        }

        // The active root objects of the scene, kept ones included, in the order they were made.
        public static GameObject[] Roots()
        {
            return objects.FindAll(go => go.transform.parent == null && go.activeInHierarchy).ToArray();
        }

        public static void Press(string button) { Input.Set(button, true); }
        public static void Release(string button) { Input.Set(button, false); }
        public static void SetAxis(string axis, float value) { Input.axes[axis] = value; }

        // Runs frames until the given game time has passed.
        public static void Wait(float seconds)
        {
            for (float end = Time.time + seconds - Epsilon; Time.time < end; )
            {
                Frame();
            }
        }

        public static void Frame()
        {
            frame++;
            Time.Advance();
            Physics2D.Step();

            List<MonoBehaviour> live = new List<MonoBehaviour>();
            foreach (GameObject go in objects.ToArray())
            {
                live.AddRange(go.components.FindAll(c => c is MonoBehaviour).ConvertAll(c => (MonoBehaviour)c));
            }
            foreach (MonoBehaviour b in live)
            {
                if (!b.started && Live(b))
                {
                    b.started = true;
                    Call(b, "Start");
                }
            }
            foreach (MonoBehaviour b in live)
            {
                if (b.started && Live(b))
                {
                    Call(b, "Update");
                }
            }

            foreach (Invocation i in invokes.ToArray())
            {
                if (i.owner.destroyed)
                {
                    invokes.Remove(i);
                }
                else if (!i.cancelled && Time.time >= i.due - Epsilon)
                {
                    if (i.rate < 0f)
                    {
                        invokes.Remove(i);
                    }
                    i.due += i.rate;
                    Call(i.owner, i.method);
                }
            }
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (!co.done && !co.owner.destroyed && Ready(co))
                {
                    Advance(co);
                }
            }
            coroutines.RemoveAll(co => co.done || co.owner.destroyed);

            foreach (GameObject go in objects.ToArray())
            {
                if (go.activeInHierarchy && go.GetComponent<Animator>() is Animator anim && anim.enabled)
                {
                    anim.Step();
                }
            }

            foreach (KeyValuePair<Object, float> d in destroys.ToArray())
            {
                if (Time.time >= d.Value - Epsilon)
                {
                    destroys.Remove(d);
                    DestroyNow(d.Key);
                }
            }
            if (sceneToLoad != null)
            {
                string scene = sceneToLoad;
                sceneToLoad = null;
                LoadNow(scene);
            }
        }

        static bool Live(MonoBehaviour b)
        {
            return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;
        }

        static bool Ready(Coroutine co)
        {
            if (frame <= co.frame)
            {
                return false;
            }
            switch (co.current)
            {
                case WaitForSeconds wait:
                    return Time.time >= co.time + wait.seconds - Epsilon;
                case WaitForSecondsRealtime wait:
                    return Time.realtime >= co.realtime + wait.seconds - Epsilon;
                case WaitUntil wait:
                    return wait.predicate();
                default:
                    // Any other yielded value, a nested IEnumerator or a Coroutine included, just
                    // resumes the routine on the next frame; Unity would run a yielded IEnumerator
                    // as a nested coroutine and wait for a yielded Coroutine to finish.
                    return true;
            }
        }

        internal static void Advance(Coroutine co)
        {
            try
            {
                co.done = !co.routine.MoveNext();
            }
            catch (Exception e)
            {
                co.done = true;
                Print("error " + e);
            }
            co.current = co.done ? null : co.routine.Current;
            co.frame = frame;
            co.time = Time.time;
            co.realtime = Time.realtime;
        }

        // Calls a method by name, whatever its access; the most derived declaration wins.
        internal static object Call(MonoBehaviour target, string method, params object[] args)
        {
            MethodInfo info = Find(target.GetType(), method, args.Length);
            if (info == null)
            {
                return null;
            }
            try
            {
                return info.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Print("error " + e.InnerException);
                return null;
            }
        }

        static MethodInfo Find(Type type, string method, int argCount)
        {
            string key = type.FullName + ":" + method + ":" + argCount;
            if (!methods.TryGetValue(key, out MethodInfo info))
            {
                for (Type t = type; info == null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    info = Array.Find(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                        m => m.Name == method && m.GetParameters().Length == argCount);
                }
                methods[key] = info;
            }
            return info;
        }

        // Sends a message to every behaviour on the object, enabled or not, as Unity does.
        internal static void SendMessage(GameObject go, string method, params object[] args)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour b && !b.destroyed)
                {
                    // A message that no behaviour handles passes silently here, while Unity's
                    // default SendMessageOptions.RequireReceiver logs an error for it.
                    Call(b, method, args);
                }
            }
        }

        // Awake for each behaviour on an active object that has not had it, unless a scene or a copy
        // is still being built.
        internal static void WakeUp()
        {
            if (building > 0)
            {
                return;
            }
            foreach (GameObject go in objects.ToArray())
            {
                foreach (Component c in go.components.ToArray())
                {
                    if (c is MonoBehaviour b && !b.awoken && !b.destroyed && go.activeInHierarchy)
                    {
                        b.awoken = true;
                        Call(b, "Awake");
                    }
                }
            }
        }

        internal static void Print(string line)
        {
            Output.WriteLine(line);
        }

        static void LoadNow(string scene)
        {
            foreach (GameObject go in objects.ToArray())
            {
                if (go.transform.parent == null && !go.prefab && !go.kept)
                {
                    DestroyNow(go);
                }
            }
            activeScene = scene;
            Print("scene " + scene);
            building++;
            try
            {
                // A name never added with AddScene throws KeyNotFoundException here, after the old
                // root objects are already destroyed; Unity instead logs an error for a scene it
                // cannot load and keeps the current one.
                scenes[scene]();
            }
            finally
            {
                building--;
            }
            WakeUp();
        }

        static void DestroyNow(Object obj)
        {
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToArray())
                {
                    DestroyNow(child.gameObject);
                }
                go.components.ForEach(c => c.destroyed = true);
                go.transform.parent = null;
                objects.Remove(go);
            }
            else if (obj is Component c)
            {
                c.owner.components.Remove(c);
            }
            obj.destroyed = true;
        }

        // Copies a hierarchy with its components; a reference to an object inside it points at the
        // copy. Awake waits until every value is in place.
        internal static GameObject Copy(GameObject source, Vector3 position, Quaternion rotation, Transform parent)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            building++;
            GameObject copy;
            try
            {
                copy = CopyTree(source, parent, map);
                foreach (KeyValuePair<Object, Object> pair in map)
                {
                    if (pair.Key is Component c)
                    {
                        CopyFields(c, pair.Value, c.GetType(), typeof(Component), map);
                    }
                }
                copy.name = source.name + "(Clone)";
                copy.transform.position = position;
                copy.transform.rotation = rotation;
            }
            finally
            {
                building--;
            }
            WakeUp();
            return copy;
        }

        static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name) { tag = source.tag, layer = source.layer, active = source.active };
            copy.transform.parent = parent;
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component c in source.components)
            {
                if (!(c is Transform))
                {
                    map[c] = copy.AddComponent(c.GetType());
                }
            }
            foreach (Transform child in source.transform.children)
            {
                CopyTree(child.gameObject, copy.transform, map);
            }
            return copy;
        }

        static void CopyFields(object from, object to, Type type, Type stop, Dictionary<Object, Object> map)
        {
            for (Type t = type; t != stop && t != null; t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!f.IsNotSerialized)
                    {
                        f.SetValue(to, CopyValue(f.GetValue(from), map));
                    }
                }
            }
        }

        static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case null:
                    return null;
                case Object obj:
                    return map.TryGetValue(obj, out Object copy) ? copy : obj;
                case Array array:
                    Array newArray = (Array)array.Clone();
                    for (int i = 0; i < array.Length; i++)
                    {
                        newArray.SetValue(CopyValue(array.GetValue(i), map), i);
                    }
                    return newArray;
                case IList list when value.GetType().IsGenericType:
                    IList newList = (IList)Activator.CreateInstance(value.GetType());
                    foreach (object item in list)
                    {
                        newList.Add(CopyValue(item, map));
                    }
                    return newList;
                case IDictionary dictionary:
                    IDictionary newDictionary = (IDictionary)Activator.CreateInstance(value.GetType());
                    foreach (DictionaryEntry entry in dictionary)
                    {
                        newDictionary[entry.Key] = CopyValue(entry.Value, map);
                    }
                    return newDictionary;
            }
            Type type = value.GetType();
            if (type.IsValueType || value is string || value is Delegate || !type.IsSerializable)
            {
                return value;
            }
            object result = RuntimeHelpers.GetUninitializedObject(type);
            CopyFields(value, result, type, typeof(object), map);
            return result;
        }
    }

    public static class Time
    {
        // Each frame is a fixed 0.02 s of real time, scaled for game time.
        public static float timeScale = 1f;
        /// <summary>
        /// Unity measures deltaTime from how long each frame really took, so it varies from frame
        /// to frame; here it changes only with timeScale, so a run repeats exactly.
        /// </summary>
        public static float deltaTime { get { return 0.02f * timeScale; } }
        public static float time { get; private set; }
        internal static float realtime { get; private set; }

        internal static void Advance()
        {
            time += deltaTime;
            realtime += 0.02f;
        }

        internal static void Reset()
        {
            timeScale = 1f;
            time = 0f;
            realtime = 0f;
        }
    }

    public static class Input
    {
        static readonly Dictionary<string, bool> held = new Dictionary<string, bool>();
        static readonly Dictionary<string, int> downFrame = new Dictionary<string, int>();
        static readonly Dictionary<string, int> upFrame = new Dictionary<string, int>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        // A change takes effect at the next frame.
        internal static void Set(string button, bool down)
        {
            held[button] = down;
            (down ? downFrame : upFrame)[button] = Host.frame + 1;
        }

        internal static void Reset()
        {
            held.Clear();
            downFrame.Clear();
            upFrame.Clear();
            axes.Clear();
        }

        public static bool GetButtonDown(string buttonName)
        {
            // A button name that was never pressed just reads false here; Unity throws an
            // ArgumentException for a button that is not set up in the Input Manager.
            return downFrame.TryGetValue(buttonName, out int f) && f == Host.frame;
        }

        public static bool GetButtonUp(string buttonName)
        {
            return upFrame.TryGetValue(buttonName, out int f) && f == Host.frame;
        }

        // A held button reads 1 as an axis.
        public static float GetAxis(string axisName)
        {
            // Unity eases GetAxis toward a key's value over several frames by the axis's gravity
            // and sensitivity; here a set value or a held button shows in full at once, and a
            // button alone never gives a negative value.
            if (axes.TryGetValue(axisName, out float value))
            {
                return value;
            }
            return held.TryGetValue(axisName, out bool down) && down ? 1f : 0f;
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Host.Print("log " + message); }
        public static void LogError(object message) { Host.Print("error " + message); }
    }

    public static class Random
    {
        /// <summary>
        /// Seeded with 1, and reseeded with 1 by Host.Reset, so every run draws the same numbers;
        /// Unity seeds its generator differently at each start unless InitState is called.
        /// </summary>
        internal static System.Random generator = new System.Random(1);

        public static int Range(int minInclusive, int maxExclusive)
        {
            return generator.Next(minInclusive, maxExclusive);
        }

        public static float Range(float minInclusive, float maxInclusive)
        {
            // Results lie on a grid of a millionth of the span, so Range(0f, 10f) can give 0,
            // 0.00001 and so on up to 10, with both ends included as in Unity.
            return minInclusive + generator.Next(0, 1000001) / 1000000f * (maxInclusive - minInclusive);
        }
    }

    public static class Application
    {
        // The folder named by PERSISTENT_DATA_PATH, else one under the user's home; made when missing.
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                {
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".topdown-rpg");
                }
                Directory.CreateDirectory(path);
                return path;
            }
        }

        // Files that ship beside the game, read only.
        public static string streamingAssetsPath
        {
            get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); }
        }
    }

    // Kept in a file under persistentDataPath, so the values last between runs.
    public static class PlayerPrefs
    {
        internal static Dictionary<string, float> values;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

        static Dictionary<string, float> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, float>();
                    if (File.Exists(FilePath))
                    {
                        foreach (string line in File.ReadAllLines(FilePath))
                        {
                            string[] parts = line.Split('=');
                            values[parts[0]] = float.Parse(parts[1], System.Globalization.CultureInfo.InvariantCulture);
                        }
                    }
                }
                return values;
            }
        }

        public static float GetFloat(string key, float defaultValue)
        {
            return Values.TryGetValue(key, out float value) ? value : defaultValue;
        }

        /// <summary>
        /// Only Save writes the file here; Unity also writes PlayerPrefs to disk by itself when the
        /// application quits, so values set without a Save are lost here.
        /// </summary>
        public static void SetFloat(string key, float value)
        {
            Values[key] = value;
        }

        public static void Save()
        {
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, float> pair in Values)
            {
                lines.Add(pair.Key + "=" + pair.Value.ToString("R", System.Globalization.CultureInfo.InvariantCulture));
            }
            File.WriteAllLines(FilePath, lines);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        // Takes effect at the end of the frame.
        public static void LoadScene(string sceneName)
        {
            Host.sceneToLoad = sceneName;
        }

        public static Scene GetActiveScene()
        {
            return new Scene { name = Host.activeScene };
        }
    }
}
