// Stand-in for the engine's player loop and services, not the engine: a frame loop driven by the
// start, time, random numbers, the save folder, JSON and scene loading.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        // Each frame advances this much real time, never the wall clock, so runs repeat.
        public const float step = 0.02f;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static bool loading;
        internal static long frame;
        internal static double gameTime;
        internal static double realTime => frame * (double)step;

        // A load asked for between frames first; then Start once before the first Update, Update on
        // active objects, coroutines, the frame's destroys and a load asked for in this frame.
        public static void Frame()
        {
            SceneManager.LoadPending();
            frame++;
            gameTime += Time.deltaTime;
            MonoBehaviour[] scripts = objects.Where(o => o.activeSelf && !o.destroyed).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToArray();
            foreach (MonoBehaviour b in scripts.Where(b => !b.started))
            {
                b.started = true;
                b.Call("Start");
            }
            foreach (MonoBehaviour b in scripts.Where(b => b.gameObject.activeSelf && !b.gameObject.destroyed))
            {
                b.Call("Update");
            }
            foreach (GameObject o in objects.ToArray())
            {
                foreach (MonoBehaviour b in o.components.OfType<MonoBehaviour>())
                {
                    b.StepCoroutines();
                }
            }
            objects.RemoveAll(o => o.destroyed);
            SceneManager.LoadPending();
        }
    }

    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime => Engine.step * timeScale;
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        public static int Range(int minInclusive, int maxExclusive)
        {
            return random.Next(minInclusive, maxExclusive);
        }

        public static float Range(float minInclusive, float maxInclusive)
        {
            return minInclusive + (float)(random.Next() / (double)(int.MaxValue - 1)) * (maxInclusive - minInclusive);
        }
    }

    public static class Application
    {
        // The folder in PERSISTENT_DATA_PATH, else one under the user's home.
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                {
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local", "share", "runner");
                }
                Directory.CreateDirectory(path);
                return path;
            }
        }
    }

    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        public static string ToJson(object obj)
        {
            return JsonSerializer.Serialize(obj, obj.GetType(), options);
        }

        public static T FromJson<T>(string json)
        {
            try
            {
                return JsonSerializer.Deserialize<T>(json, options);
            }
            catch (JsonException e)
            {
                throw new ArgumentException(e.Message, e);
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // The start registers each scene's builder here.
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static string pending;

        public static void LoadScene(string sceneName)
        {
            pending = sceneName;
        }

        internal static void LoadPending()
        {
            if (pending != null)
            {
                Load(pending);
            }
        }

        // Destroys every object not kept by DontDestroyOnLoad, builds the scene, then wakes its objects.
        public static void Load(string sceneName)
        {
            pending = null;
            Engine.objects.RemoveAll(o => !o.kept);
            int first = Engine.objects.Count;
            Engine.loading = true;
            scenes[sceneName]();
            Engine.loading = false;
            foreach (GameObject o in Engine.objects.Skip(first).ToArray())
            {
                o.Wake();
            }
        }
    }
}
