// Stand-in for the Unity engine: objects, components, behaviours and transforms.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Base of everything in a scene; false as a bool when null or destroyed.
    /// </summary>
    public class Object
    {
        public string name;
        internal bool destroyed;

        public static implicit operator bool(Object obj)
        {
            return obj is not null && !obj.destroyed;
        }

        /// <summary>
        /// Destroys a GameObject with its children, or one component, at the end of the frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            Engine.destroyQueue.Add(obj);
        }

        /// <summary>
        /// The first T on an active object, or null.
        /// </summary>
        public static T FindObjectOfType<T>() where T : Component
        {
            return Engine.ActiveObjects().Select(go => go.GetComponent<T>()).FirstOrDefault(found => found is not null);
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        private bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeSelf => active;

        /// <summary>
        /// Active itself and under active parents, and not destroyed.
        /// </summary>
        internal bool activeInHierarchy => active && !destroyed && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            active = value;
            if (!value)
            {
                foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>())
                    behaviour.StopAllCoroutines();
            }
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponents<T>()
        {
            return components.OfType<T>().ToArray();
        }

        /// <summary>
        /// Looks at this object, then its children depth first, inactive ones too.
        /// </summary>
        public T GetComponentInChildren<T>()
        {
            return InChildren<T>(true).FirstOrDefault();
        }

        /// <summary>
        /// The T on this object and its active children.
        /// </summary>
        public T[] GetComponentsInChildren<T>()
        {
            return InChildren<T>(false).ToArray();
        }

        private IEnumerable<T> InChildren<T>(bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy)
                return Enumerable.Empty<T>();
            return components.OfType<T>().Concat(transform.children.SelectMany(child => child.gameObject.InChildren<T>(includeInactive)));
        }

        /// <summary>
        /// The first active object of that name, or null.
        /// </summary>
        public static GameObject Find(string name)
        {
            return Engine.ActiveObjects().FirstOrDefault(go => go.name == name);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return FindGameObjectsWithTag(tag).FirstOrDefault();
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Engine.ActiveObjects().Where(go => go.tag == tag).ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public string tag => gameObject.tag;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T[] GetComponents<T>()
        {
            return gameObject.GetComponents<T>();
        }
    }

    /// <summary>
    /// A script; the frame loop calls its messages by name and steps its coroutines.
    /// </summary>
    public class MonoBehaviour : Component
    {
        internal bool started;
        private readonly List<Routine> routines = new List<Routine>();

        /// <summary>
        /// Runs the routine at once up to its first yield.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            Routine added = new Routine { body = routine };
            routines.Add(added);
            Advance(added);
        }

        public void StopAllCoroutines()
        {
            routines.Clear();
        }

        /// <summary>
        /// Resumes each coroutine whose wait is over: a null yield the next frame, WaitForSeconds once
        /// that much game time has passed.
        /// </summary>
        internal void ResumeCoroutines()
        {
            foreach (Routine routine in routines.ToArray())
            {
                if (routines.Contains(routine) && Time.frameCount > routine.frame && Time.time >= routine.resumeTime)
                    Advance(routine);
            }
        }

        private void Advance(Routine routine)
        {
            if (!routine.body.MoveNext())
            {
                routines.Remove(routine);
                return;
            }
            routine.frame = Time.frameCount;
            routine.resumeTime = routine.body.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0;
        }

        private class Routine
        {
            public IEnumerator body;
            public int frame;
            public float resumeTime;
        }
    }

    /// <summary>
    /// Position in world space, kept exactly as set; moving a transform moves its children by as much.
    /// </summary>
    public class Transform : Component
    {
        public Vector3 localScale = new Vector3(1, 1, 1);
        internal readonly List<Transform> children = new List<Transform>();
        private Vector3 worldPosition;
        private Transform parentTransform;

        public Vector3 position
        {
            get { return worldPosition; }
            set
            {
                Vector3 delta = value - worldPosition;
                worldPosition = value;
                foreach (Transform child in children)
                    child.position += delta;
            }
        }

        /// <summary>
        /// Setting it keeps the world position.
        /// </summary>
        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public Vector3 up => Vector3.up;
    }

    /// <summary>
    /// Keeps the parameters the scripts set, for the host to read.
    /// </summary>
    public class Animator : Component
    {
        private readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

        public void SetFloat(string name, float value) => parameters[name] = value;

        public void SetBool(string name, bool value) => parameters[name] = value;

        public bool GetBool(string name) => parameters.TryGetValue(name, out object value) && (bool)value;
    }
}
