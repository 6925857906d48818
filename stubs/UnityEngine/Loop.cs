// Stands in for the Unity engine, which can't be had here: the player loop, its clocks and the
// mouse. Engine is the stand-in's own handle for the host, in the place of Unity's player.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<GameObject> destroyed = new List<GameObject>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static int nextButton = -1;
        static Vector3 nextMousePosition;

        internal static List<GameObject> Live() => objects.Where(go => go.activeInHierarchy).ToList();

        static List<MonoBehaviour> Behaviours() => Live().SelectMany(go => go.components.OfType<MonoBehaviour>().ToList()).ToList();

        // Presses a mouse button at a screen point for the next frame.
        public static void Press(int button, float x, float y)
        {
            nextButton = button;
            nextMousePosition = new Vector3(x, y, 0);
        }

        // One frame: Start where due, Update, the trigger checks, LateUpdate and the destroys,
        // each over the active objects in creation order.
        public static void Step(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            AudioSettings.dspTime += deltaTime;
            Input.button = nextButton;
            Input.mousePosition = nextMousePosition;
            nextButton = -1;
            foreach (MonoBehaviour behaviour in Behaviours().Where(b => !b.started))
            {
                behaviour.started = true;
                behaviour.Send("Start");
            }
            Behaviours().Where(b => b.started).ToList().ForEach(b => b.Send("Update"));
            CheckTriggers();
            Behaviours().Where(b => b.started).ToList().ForEach(b => b.Send("LateUpdate"));
            destroyed.ToList().ForEach(Remove);
            destroyed.Clear();
            Input.button = -1;
        }

        // OnTriggerEnter goes to a trigger's object on the frame its box starts to overlap
        // another collider's.
        static void CheckTriggers()
        {
            List<Collider> colliders = Live().SelectMany(go => go.components.OfType<Collider>()).ToList();
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            foreach (Collider trigger in colliders.Where(c => c.isTrigger))
            {
                foreach (Collider other in colliders.Where(c => c.gameObject != trigger.gameObject && trigger.Overlaps(c)))
                {
                    now.Add((trigger, other));
                    if (!touching.Contains((trigger, other)))
                    {
                        trigger.gameObject.components.OfType<MonoBehaviour>().ToList().ForEach(b => b.Send("OnTriggerEnter", other));
                    }
                }
            }
            touching = now;
        }

        static void Remove(GameObject go)
        {
            if (go.destroyed)
            {
                return;
            }
            go.transform.children.ToList().ForEach(child => Remove(child.gameObject));
            go.destroyed = true;
            go.transform.parent = null;
            objects.Remove(go);
            go.components.OfType<MonoBehaviour>().Where(b => b.awake).ToList().ForEach(b => b.Send("OnDestroy"));
        }

        // Empties the scene, destroying every object, and sets the clocks and the mouse back.
        public static void Clear()
        {
            objects.ToList().ForEach(Remove);
            destroyed.Clear();
            touching.Clear();
            Time.deltaTime = 0;
            AudioSettings.dspTime = 0;
            nextButton = Input.button = -1;
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public static class AudioSettings
    {
        // Seconds of audio played, advancing with the frames.
        public static double dspTime { get; internal set; }
    }

    public static class Input
    {
        internal static int button = -1;

        public static Vector3 mousePosition { get; internal set; }

        // True on the one frame of a press.
        public static bool GetMouseButtonDown(int button) => Input.button == button;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }
}
