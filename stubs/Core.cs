// Stand-in for UnityEngine's object model: Object, GameObject, Component, Transform,
// MonoBehaviour, ScriptableObject and coroutines, with the life cycle that the engine runs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }
        internal bool destroyed;

        /// <summary>A copy named "X(Clone)" with copies of the components and children, at the root.</summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = original.Copy(null);
            copy.name = original.name + "(Clone)";
            // The rotation argument is ignored in this stub, while Unity applies it to the copy.
            copy.transform.position = position;
            Host.Refresh(copy);
            return copy;
        }

        /// <summary>Gone at the end of the frame: a GameObject with its children, or one component.</summary>
        public static void Destroy(Object obj) => Host.destroy.Add(obj);

        /// <summary>Scenes are never unloaded here, so every object already outlives a load.</summary>
        public static void DontDestroyOnLoad(Object target) { }

        internal virtual Object Clone() => (Object)MemberwiseClone();
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = (Transform)Attach(components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform());
            Host.objects.Add(this);
            foreach (Type type in components.Where(t => t != typeof(RectTransform)))
                AddComponent(type);
        }

        public Transform transform { get; }
        public bool activeSelf => active;
        public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            active = value;
            Host.Refresh(this);
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            Component component = Attach((Component)Activator.CreateInstance(type));
            Host.Refresh(this);
            return component;
        }

        private Component Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        internal GameObject Copy(Transform parent)
        {
            GameObject copy = new GameObject(name, transform is RectTransform ? new[] { typeof(RectTransform) } : Type.EmptyTypes) { active = active };
            copy.transform.parent = parent;
            copy.transform.localPosition = transform.localPosition;
            foreach (Component component in components.Where(c => !(c is Transform)))
                copy.Attach((Component)component.Clone());
            foreach (Transform child in transform.children)
                child.gameObject.Copy(copy.transform);
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        private Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        /// <summary>Setting it keeps the world position, as in Unity.</summary>
        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 world = position;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = world;
                Host.Refresh(gameObject);
            }
        }

        public Vector3 position
        {
            // World position here is only the sum of local positions, ignoring the parents'
            // rotation and scale, unlike Unity.
            get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
            set => localPosition = parentTransform == null ? value : value - parentTransform.position;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition
        {
            get => localPosition;
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }
        public Vector2 sizeDelta { get; set; }
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, live, started;
        internal List<Coroutine> routines = new List<Coroutine>();

        /// <summary>Runs to the first yield at once, then resumes each frame.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine { routine = routine };
            routines.Add(coroutine);
            coroutine.Step(this);
            return coroutine;
        }

        public void StopAllCoroutines() => routines.Clear();

        internal override Object Clone()
        {
            MonoBehaviour copy = (MonoBehaviour)base.Clone();
            copy.awoken = copy.live = copy.started = false;
            copy.routines = new List<Coroutine>();
            return copy;
        }
    }

    public class ScriptableObject : Object
    {
        /// <summary>
        /// Creates the object with a plain constructor, and no Awake or OnEnable is called, unlike
        /// Unity.
        /// </summary>
        public static T CreateInstance<T>() where T : ScriptableObject, new() => new T();
    }

    public class Coroutine
    {
        internal IEnumerator routine;
        internal float wake;
        internal int frame;

        internal void Step(MonoBehaviour owner)
        {
            frame = Time.frameCount;
            if (!routine.MoveNext())
                owner.routines.Remove(this);
            else
                wake = routine.Current is WaitForSecondsRealtime wait ? Time.unscaledTime + wait.waitTime : 0;
        }
    }

    public class WaitForSecondsRealtime
    {
        public float waitTime;
        public WaitForSecondsRealtime(float time) { waitTime = time; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }

    [AttributeUsage(AttributeTargets.Field)]
    public class TextAreaAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public class CreateAssetMenuAttribute : Attribute
    {
        public string fileName;
        public string menuName;
    }
}
