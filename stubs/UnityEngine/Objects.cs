// Stand-in for Unity's engine, not Unity itself: the objects of a scene and their components, with
// only the members that the game's scripts and the host in example/ use.
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal static List<GameObject> scene = new List<GameObject>();

        // The components of type T on the active objects of the loaded scene.
        public static T[] FindObjectsOfType<T>() where T : Component
        {
            return scene.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToArray();
        }
    }

    public class GameObject : Object
    {
        public string name;
        public string tag = "Untagged";
        public Transform transform;
        public bool activeSelf { get; private set; } = true;
        internal List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            scene.Add(this);
            transform = AddComponent<Transform>();
        }

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T GetComponentInParent<T>() where T : Component
        {
            return GetComponent<T>() ?? transform.parent?.gameObject.GetComponentInParent<T>();
        }

        public static GameObject Find(string name)
        {
            return scene.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        internal bool started;

        // Calls the script's own method of that name, if it has one, as Unity sends its messages.
        internal object Send(string method, params object[] args)
        {
            return GetType().GetMethod(method, Members)?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        public void StartCoroutine(string methodName)
        {
            PlayerLoop.Routine routine = new PlayerLoop.Routine { owner = this, name = methodName, body = (IEnumerator)Send(methodName) };
            PlayerLoop.routines.Add(routine);
            PlayerLoop.Step(routine);
        }

        public void StopCoroutine(string methodName)
        {
            foreach (PlayerLoop.Routine routine in PlayerLoop.routines)
            {
                if (routine.owner == this && routine.name == methodName) routine.stopped = true;
            }
        }
    }

    public class Transform : Component
    {
        /// <summary>
        /// A child's position is stored on its own and does not follow its parent, unlike Unity,
        /// where position is in world space and moves with the parent.
        /// </summary>
        public Vector3 position;
        Transform parentTransform;
        List<Transform> children = new List<Transform>();

        public Transform parent
        {
            get { return parentTransform; }
            // Setting null throws here, unlike Unity, where a null parent detaches the object. The
            // child is also not removed from its old parent's children, as Unity would do.
            set { parentTransform = value; value.children.Add(this); }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }
    }

    public class RectTransform : Component
    {
        public Vector2 sizeDelta;
    }

    // A box of the given size around its object's position; every collider here is a trigger.
    public class Collider : Component
    {
        public Vector3 size = new Vector3(1, 1, 1);
    }

    public class Animator : Behaviour
    {
        public string state;

        public void Play(string stateName)
        {
            state = stateName;
        }
    }

    public class AudioSource : Behaviour
    {
        // The clip's length in seconds, and whether it loops, as the scene sets them.
        public float clipLength;
        public bool loop;
        double startedAt = -1;

        public bool isPlaying
        {
            get { return enabled && startedAt >= 0 && (loop || PlayerLoop.realTime - startedAt < clipLength); }
        }

        public void Play()
        {
            startedAt = PlayerLoop.realTime;
        }

        public void Stop()
        {
            startedAt = -1;
        }
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }
}
