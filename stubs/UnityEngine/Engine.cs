// The frame loop, for the host that stands where the Unity engine would run the game: not a Unity
// API. The host builds the objects, then calls Step once a frame.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();

        // Empties the scene, for a host that builds a new one.
        public static void Reset()
        {
            objects.Clear();
            destroyQueue.Clear();
            Input.Reset();
            Physics.touching.Clear();
            Time.time = 0f;
        }

        // Sets a serialized field, private ones included, as a scene file does.
        public static void Serialize(Object target, string field, object value)
            => target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);

        // Runs one frame: Awake on every new behaviour, then Start, FixedUpdate, the physics
        // contacts, Update and the deferred destroys.
        public static void Step(float deltaTime)
        {
            Time.deltaTime = Time.smoothDeltaTime = deltaTime;
            Input.NextFrame();
            foreach (MonoBehaviour b in Live().Where(b => !b.awoken))
            {
                b.awoken = true;
                Send(b, "Awake");
            }
            foreach (MonoBehaviour b in Live().Where(b => b.enabled && !b.started))
            {
                b.started = true;
                Send(b, "Start");
            }
            foreach (MonoBehaviour b in Live()) if (Runs(b)) Send(b, "FixedUpdate");
            Physics.Contacts();
            foreach (MonoBehaviour b in Live()) if (Runs(b)) Send(b, "Update");
            foreach (Object obj in destroyQueue.ToArray()) Remove(obj);
            destroyQueue.Clear();
            Time.time += deltaTime;
        }

        static List<MonoBehaviour> Live() => objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

        static bool Runs(MonoBehaviour b) => b && b.enabled && b.started && b.gameObject.activeInHierarchy;

        // Messages are found by name, private ones included, as Unity finds them. An exception is
        // logged and the frame goes on.
        internal static void Send(MonoBehaviour b, string message, params object[] args)
        {
            MethodInfo method = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try
            {
                method?.Invoke(b, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
            }
        }

        static void Remove(Object obj)
        {
            obj.destroyed = true;
            if (obj is Component component)
            {
                component.gameObject.components.Remove(component);
                return;
            }
            GameObject gameObject = (GameObject)obj;
            foreach (Transform child in gameObject.transform) Remove(child.gameObject);
            gameObject.transform.parent?.children.Remove(gameObject.transform);
            foreach (Component c in gameObject.components) c.destroyed = true;
            objects.Remove(gameObject);
        }
    }
}
