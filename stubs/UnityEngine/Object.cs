// Stand-in for the Unity engine: objects, components and scripts, as far as the game and example/ call them.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;
        internal virtual bool Gone => destroyed;

        // As in Unity, a destroyed object reads false and compares equal to null.
        public static implicit operator bool(Object o) => !(o is null) && !o.Gone;
        public static bool operator ==(Object a, Object b) => a ? (object)a == b : !b;
        public static bool operator !=(Object a, Object b) => !(a == b);

        /// <summary>
        /// The copy is always active, and its components are shallow copies whose references still
        /// point at the original's objects; Unity keeps the original's active state and remaps
        /// references within the copy.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copy = new GameObject(original.name) { layer = original.layer };
            copy.transform.position = position;
            foreach (var c in original.components.Skip(1))
            {
                var component = (Component)c.MemberwiseClone();
                component.gameObject = copy;
                copy.components.Add(component);
            }
            Engine.Wake(copy);
            return copy;
        }

        /// <summary>
        /// Only a GameObject can be passed here; a component throws InvalidCastException, unlike
        /// Unity, which removes the component.
        /// </summary>
        public static void Destroy(Object obj, float t = 0) => Engine.doomed.Add(((GameObject)obj, Time.time + t));

        public static void DontDestroyOnLoad(Object target) => ((GameObject)target).kept = true;

        public static T[] FindObjectsOfType<T>() => Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true, kept;
        public int layer;

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public Transform transform => (Transform)components[0];
        public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Only sets the flag: no Awake or OnEnable on first activation, as Unity would send.
        /// </summary>
        public void SetActive(bool value) => active = value;

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        internal void Send(string message, params object[] arguments)
        {
            foreach (var script in components.OfType<MonoBehaviour>().ToList())
                script.Send(message, arguments);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        internal override bool Gone => gameObject.Gone;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        public Vector3 position, eulerAngles;
        public Transform parent;
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        // Unity finds its messages by name, private ones included.
        internal object Send(string message, params object[] arguments) =>
            GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, arguments);

        public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, -1);

        public void InvokeRepeating(string methodName, float time, float repeatRate) => Engine.Schedule(this, methodName, Calls(methodName, time, repeatRate));

        public void CancelInvoke(string methodName) => Engine.routines.RemoveAll(r => r.owner == this && r.name == methodName);

        public void StartCoroutine(string methodName) => Engine.Schedule(this, null, (IEnumerator)Send(methodName));

        IEnumerator Calls(string methodName, float time, float repeatRate)
        {
            yield return new WaitForSeconds(time);
            Send(methodName);
            while (repeatRate >= 0)
            {
                yield return new WaitForSeconds(repeatRate);
                Send(methodName);
            }
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }
}
