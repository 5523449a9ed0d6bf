// Stand-in for the Unity engine: the frame loop, game time, input, scenes and the small services that the game calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    // Not Unity's: the frame step that the Unity player runs, called by example/ and the tests.
    public static class Engine
    {
        public const float step = 0.02f;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Routine> routines = new List<Routine>();
        internal static readonly List<(GameObject target, float at)> doomed = new List<(GameObject, float)>();
        static int frame;

        internal class Routine
        {
            public MonoBehaviour owner;
            public string name;
            public IEnumerator body;
            public float at;
        }

        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds / step); i++)
                Frame();
        }

        /// <summary>
        /// Each frame runs FixedUpdate exactly once before Update, with Time.time advancing a fixed
        /// 0.02 s; Unity ties FixedUpdate to its own clock, so it may run zero or several times a
        /// frame.
        /// </summary>
        static void Frame()
        {
            SceneManagement.SceneManager.Open();
            Time.time = ++frame * step;
            foreach (var script in Scripts().Where(s => !s.started))
            {
                script.started = true;
                script.Send("Start");
            }
            foreach (var script in Scripts())
                script.Send("FixedUpdate");
            Physics2D.Step();
            foreach (var script in Scripts())
                script.Send("Update");
            foreach (var routine in routines.ToList())
                if (routine.at <= Time.time && routines.Contains(routine))
                    Resume(routine);
            foreach (var death in doomed.Where(d => d.at <= Time.time))
                Remove(death.target);
            doomed.RemoveAll(d => d.at <= Time.time);
            Input.SetButton(null);
        }

        internal static void Remove(GameObject target)
        {
            target.destroyed = true;
            objects.Remove(target);
        }

        static MonoBehaviour[] Scripts() => Object.FindObjectsOfType<MonoBehaviour>();

        internal static void Wake(GameObject target)
        {
            if (target.activeInHierarchy)
                target.Send("Awake");
        }

        internal static void Schedule(MonoBehaviour owner, string name, IEnumerator body)
        {
            var routine = new Routine { owner = owner, name = name, body = body };
            routines.Add(routine);
            Resume(routine);
        }

        static void Resume(Routine routine)
        {
            if (!routine.owner || !routine.body.MoveNext())
                routines.Remove(routine);
            else
                routine.at = Time.time + ((routine.body.Current as WaitForSeconds)?.seconds ?? 0);
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
    }

    public static class Input
    {
        public static Vector3 mousePosition;
        public static float horizontal;
        static bool? button;

        // Not Unity's: example/ presses (true) or lets go (false) of the mouse button; it reads so for one frame.
        public static void SetButton(bool? pressed) => button = pressed;

        /// <summary>
        /// The name is ignored here: every name reads the one mouse button, unlike Unity's named
        /// buttons.
        /// </summary>
        public static bool GetButtonDown(string buttonName) => button == true;
        public static bool GetButtonUp(string buttonName) => button == false;
        /// <summary>
        /// Gives the typed value with no smoothing, unlike Unity's keyboard axis, which eases
        /// toward it.
        /// </summary>
        public static float GetAxis(string axisName) => axisName == "Horizontal" ? horizontal : 0;
    }

    public class Camera
    {
        // The screen maps onto the world one to one.
        public static Camera main = new Camera();

        public Vector3 ScreenToWorldPoint(Vector3 position) => position;
        public Ray ScreenPointToRay(Vector3 position) => new Ray { origin = position };
    }

    public struct Ray
    {
        public Vector3 origin, direction;
    }

    public class AsyncOperation
    {
        public bool allowSceneActivation = true;
        internal string scene;
    }

    public static class Application
    {
        public static event Action quitting;

        public static void Quit() => quitting?.Invoke();
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live in memory only and are lost when the process ends, unlike Unity, which saves
        /// them.
        /// </summary>
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static void SetInt(string key, int value) => ints[key] = value;
        public static int GetInt(string key) => ints.GetValueOrDefault(key);
    }

    public static class Random
    {
        public static int Range(int minInclusive, int maxExclusive) => System.Random.Shared.Next(minInclusive, maxExclusive);
    }

    public static class Mathf
    {
        public static int Clamp(int value, int min, int max) => Math.Clamp(value, min, max);
    }

    public static class LayerMask
    {
        static readonly List<string> layers = new List<string> { "Default" };

        /// <summary>
        /// An unknown name is added and gets a new index here, unlike Unity, which returns -1.
        /// </summary>
        public static int NameToLayer(string layerName)
        {
            if (!layers.Contains(layerName))
                layers.Add(layerName);
            return layers.IndexOf(layerName);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        // Not Unity's: example/ registers here what builds each scene, as the editor's scene files would.
        public static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static Scene active;
        static AsyncOperation pending;

        public static void LoadScene(string sceneName) => LoadSceneAsync(sceneName);

        public static AsyncOperation LoadSceneAsync(string sceneName) => pending = new AsyncOperation { scene = sceneName };

        public static Scene GetActiveScene() => active;

        internal static void Open()
        {
            if (pending == null || !pending.allowSceneActivation)
                return;
            foreach (var old in Engine.objects.Where(g => !g.kept).ToList())
                Engine.Remove(old);
            active = new Scene { name = pending.scene };
            pending = null;
            int kept = Engine.objects.Count;
            builders[active.name]();
            foreach (var built in Engine.objects.Skip(kept).ToList())
                Engine.Wake(built);
        }
    }
}
