// Stand-in for Unity's player, not Unity itself: the frame loop, time, input, saving, the log and
// scene loading. The host in example/ builds the scenes and calls PlayerLoop.Frame once a frame.
using System.Collections;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        internal class Routine
        {
            public MonoBehaviour owner;
            public string name;
            public IEnumerator body;
            public double resumeAt;
            public bool stopped;
        }

        internal static List<Routine> routines = new List<Routine>();
        internal static double time, realTime;
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        // Runs one frame: Start, trigger messages, Update, then the coroutines whose wait is over.
        public static void Frame(float frameTime)
        {
            LoadPending();
            Time.deltaTime = frameTime * Time.timeScale;
            time += Time.deltaTime;
            realTime += frameTime;
            Input.NextFrame();
            foreach (MonoBehaviour script in Scripts())
            {
                if (!script.started)
                {
                    script.started = true;
                    script.Send("Start");
                }
            }
            Triggers();
            foreach (MonoBehaviour script in Scripts()) script.Send("Update");
            foreach (Routine routine in routines.ToArray())
            {
                if (!routine.stopped && time >= routine.resumeAt) Step(routine);
            }
            routines.RemoveAll(r => r.stopped);
            LoadPending();
        }

        // Runs a coroutine up to its next yield; a WaitForSeconds counts scaled time.
        internal static void Step(Routine routine)
        {
            if (!routine.body.MoveNext()) routine.stopped = true;
            else routine.resumeAt = time + ((routine.body.Current as WaitForSeconds)?.seconds ?? 0);
        }

        static MonoBehaviour[] Scripts()
        {
            return Object.FindObjectsOfType<MonoBehaviour>().Where(s => s.enabled).ToArray();
        }

        static void Triggers()
        {
            Collider[] colliders = Object.FindObjectsOfType<Collider>();
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Length; i++)
            {
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    if (Overlap(colliders[i], colliders[j])) now.Add((colliders[i], colliders[j]));
                }
            }
            foreach ((Collider, Collider) pair in now) Message(pair, touching.Contains(pair) ? "OnTriggerStay" : "OnTriggerEnter");
            foreach ((Collider, Collider) pair in touching.Where(p => !now.Contains(p)).ToArray()) Message(pair, "OnTriggerExit");
            touching = now;
        }

        static bool Overlap(Collider a, Collider b)
        {
            Vector3 d = a.transform.position - b.transform.position;
            return Math.Abs(d.x) * 2 < a.size.x + b.size.x && Math.Abs(d.y) * 2 < a.size.y + b.size.y && Math.Abs(d.z) * 2 < a.size.z + b.size.z;
        }

        static void Message((Collider a, Collider b) pair, string message)
        {
            foreach (MonoBehaviour script in pair.a.gameObject.components.OfType<MonoBehaviour>().ToArray()) script.Send(message, pair.b);
            foreach (MonoBehaviour script in pair.b.gameObject.components.OfType<MonoBehaviour>().ToArray()) script.Send(message, pair.a);
        }

        // The old scene's objects and coroutines go, and the host builds the scene asked for.
        static void LoadPending()
        {
            int index = SceneManager.pending;
            if (index < 0) return;
            SceneManager.pending = -1;
            Object.scene.Clear();
            routines.Clear();
            touching.Clear();
            SceneManager.active = new Scene { name = SceneManager.build(index), buildIndex = index };
        }
    }

    public static class Time
    {
        public static float deltaTime;
        public static float timeScale = 1;
    }

    public enum KeyCode
    {
        None,
        Escape,
    }

    public static class Input
    {
        static KeyCode pressed, down;

        // The host presses a key; GetKeyDown sees it in the next frame only.
        public static void PressKey(KeyCode key)
        {
            pressed = key;
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return down == key;
        }

        internal static void NextFrame()
        {
            down = pressed;
            pressed = KeyCode.None;
        }
    }

    public static class Screen
    {
        // Set by the host, as the player takes it from its window.
        public static int height;
    }

    public static class Application
    {
        // The folder of the saved preferences and the player's log, outside the repository.
        public static string persistentDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData, Environment.SpecialFolderOption.DoNotVerify), "unity3d", "DefaultCompany", "game");
        // What the game asked for, kept so the host can show it.
        public static string openedURL;
        public static bool hasQuit;

        public static void OpenURL(string url)
        {
            openedURL = url;
        }

        public static void Quit()
        {
            hasQuit = true;
        }

        internal static string File(string name)
        {
            Directory.CreateDirectory(persistentDataPath);
            return Path.Combine(persistentDataPath, name);
        }
    }

    // Kept as key=value lines in a file, so the next start of the program sees what this one saved.
    public static class PlayerPrefs
    {
        public static int GetInt(string key)
        {
            return GetInt(key, 0);
        }

        public static int GetInt(string key, int defaultValue)
        {
            return Read().TryGetValue(key, out int value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Dictionary<string, int> all = Read();
            all[key] = value;
            File.WriteAllLines(Application.File("prefs"), all.Select(p => p.Key + "=" + p.Value));
        }

        static Dictionary<string, int> Read()
        {
            string path = Application.File("prefs");
            if (!File.Exists(path)) return new Dictionary<string, int>();
            return File.ReadAllLines(path).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]));
        }
    }

    public static class Debug
    {
        // Goes to the player's log, not to the screen.
        public static void Log(object message)
        {
            File.AppendAllText(Application.File("Player.log"), message + "\n");
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
        public int buildIndex;
    }

    public static class SceneManager
    {
        // Set by the host: builds the objects of the scene with that build index and gives its name.
        public static Func<int, string> build;
        internal static int pending = -1;
        internal static Scene active;

        // Takes effect at the end of the frame.
        public static void LoadScene(int sceneBuildIndex)
        {
            pending = sceneBuildIndex;
        }

        public static Scene GetActiveScene()
        {
            return active;
        }
    }
}
