// Stands in for the Unity engine, which can't be had here: its objects, components and
// transforms, with only the members that the game and its start call.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }

        // The clone is active and its scripts wake; components keep their public field values.
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            // This stub keeps the original's name unchanged. Unity's Instantiate adds "(Clone)" to
            // the name and leaves the clone of an inactive object inactive.
            GameObject clone = Clone(original, position, rotation);
            foreach (MonoBehaviour behaviour in clone.GetComponentsInChildren<MonoBehaviour>())
            {
                behaviour.Wake();
            }
            return clone;
        }

        static GameObject Clone(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject clone = new GameObject { name = original.name, tag = original.tag };
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            clone.transform.localScale = original.transform.localScale;
            foreach (Component component in original.components.Where(c => !(c is Transform)))
            {
                Component copy = clone.Attach((Component)Activator.CreateInstance(component.GetType(), true));
                foreach (FieldInfo field in component.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
                {
                    // Only public fields are copied here. Unity also copies private fields marked
                    // SerializeField.
                    field.SetValue(copy, field.GetValue(component));
                }
            }
            foreach (Transform child in original.transform.children)
            {
                Clone(child.gameObject, position + (child.position - original.transform.position), child.rotation).transform.parent = clone.transform;
            }
            return clone;
        }

        // At the end of the frame, with its children.
        public static void Destroy(GameObject obj) => Engine.destroyed.Add(obj);

        public static T[] FindObjectsOfType<T>() where T : Component => Engine.Live().SelectMany(go => go.components.OfType<T>()).ToArray();
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool destroyed;
        bool active = true;

        public string tag { get; set; } = "Untagged";
        public Transform transform { get; }

        public GameObject()
        {
            // A new object starts with a null name here, while Unity names a new GameObject "New
            // Game Object".
            transform = (Transform)Attach(new Transform());
            Engine.objects.Add(this);
        }

        // An inactive object stands for a prefab asset: its scripts neither wake nor run.
        public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value) => active = value;

        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.Live().Where(go => go.tag == tag).ToArray();

        internal Component Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        Component AddComponent(Type type)
        {
            foreach (RequireComponent require in type.GetCustomAttributes<RequireComponent>(true))
            {
                if (!components.Any(require.requiredType.IsInstanceOfType))
                {
                    AddComponent(require.requiredType);
                }
            }
            Component component = Attach((Component)Activator.CreateInstance(type, true));
            if (activeInHierarchy && component is MonoBehaviour behaviour)
            {
                behaviour.Wake();
            }
            return component;
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        // This object first, then its children depth first.
        public T GetComponentInChildren<T>() where T : Component => GetComponentsInChildren<T>().FirstOrDefault();

        internal IEnumerable<T> GetComponentsInChildren<T>() where T : Component =>
            components.OfType<T>().Concat(transform.children.SelectMany(child => child.gameObject.GetComponentsInChildren<T>()));
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() where T : Component => gameObject.GetComponentInChildren<T>();
    }

    public class MonoBehaviour : Component
    {
        internal bool awake;
        internal bool started;

        public static void print(object message) => Debug.Log(message);

        internal void Wake()
        {
            awake = true;
            Send("Awake");
        }

        // Calls the script's own method of that name, public or not, if it has one.
        internal void Send(string message, params object[] args)
        {
            MethodInfo method = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        internal readonly Type requiredType;

        public RequireComponent(Type requiredComponent) => requiredType = requiredComponent;
    }

    // Positions are kept in world space: a child does not follow its parent.
    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Vector3 position { get; set; }
        public Quaternion rotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);
        public Vector3 forward => rotation * new Vector3(0, 0, 1);
        public int childCount => children.Count;

        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                parentTransform?.children.Add(this);
            }
        }

        public void LookAt(Vector3 worldPosition)
        {
            if (Vector3.Distance(worldPosition, position) > 0)
            {
                rotation = Quaternion.LookRotation(worldPosition - position);
            }
        }

        // Along and about the object's own axes.
        public void Translate(Vector3 translation) => position += rotation * translation;
        public void Rotate(Vector3 eulers) => rotation = rotation * Quaternion.Euler(eulers);
    }
}
