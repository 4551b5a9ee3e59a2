// Stand-in for the Unity engine, not Unity: the frame loop, clocks, input and levels.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Engine
    {
        internal static List<(Object obj, float due)> destroys = new();
        static List<(MonoBehaviour owner, IEnumerator routine, float due)> coroutines = new();

        internal static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            try
            {
                if (routine.MoveNext())
                {
                    // Only a WaitForSeconds may be yielded here: any other value, such as null,
                    // throws and ends the routine, while Unity resumes a routine that yields null
                    // on the next frame.
                    coroutines.Add((owner, routine, Time.time + ((WaitForSeconds)routine.Current).seconds));
                }
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e);
            }
        }

        public static bool Frame(float seconds)
        {
            Time.realtimeSinceStartup += seconds;
            Time.time += seconds * Time.timeScale;
            var live = GameObject.all.Where(o => o.activeSelf).ToList();
            var scripts = live.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
            foreach (var script in scripts.Where(s => !s.started))
            {
                script.started = true;
                script.Call("Start");
            }
            scripts.Where(s => s.enabled).ToList().ForEach(s => s.Call("Update"));
            coroutines.RemoveAll(c => !GameObject.all.Contains(c.owner.gameObject));
            foreach (var c in coroutines.Where(c => c.due <= Time.time).ToList())
            {
                coroutines.Remove(c);
                Resume(c.owner, c.routine);
            }
            foreach (var body in live.Select(o => o.GetComponent<Rigidbody2D>()).Where(b => b != null))
            {
                body.transform.position += (Vector3)(body.velocity * (seconds * Time.timeScale));
            }
            foreach (var d in destroys.Where(d => d.due <= Time.time).ToList())
            {
                destroys.Remove(d);
                // Destroying a component leaves its object untouched here, while Unity removes the
                // component.
                GameObject.all.Remove(d.obj as GameObject);
            }
            var loaded = Application.pending;
            if (loaded != null)
            {
                GameObject.all.Clear();
                destroys.Clear();
                coroutines.Clear();
                Application.loadedLevelName = loaded;
                Application.pending = null;
            }
            Input.keysUp.Clear();
            Input.buttonsDown.Clear();
            return loaded != null;
        }
    }

    public static class Time
    {
        public static float timeScale = 1, time, realtimeSinceStartup;
    }

    public static class Application
    {
        public static string loadedLevelName;
        internal static string pending;

        public static void LoadLevel(string name) => pending = name;
    }

    public enum KeyCode
    {
        Escape
    }

    public static class Input
    {
        public static HashSet<string> keys = new();
        public static HashSet<KeyCode> keysUp = new();
        public static HashSet<int> buttonsDown = new();
        public static Vector3 mousePosition;

        public static bool GetKey(string name) => keys.Contains(name);

        public static bool GetKeyUp(KeyCode key) => keysUp.Contains(key);

        public static bool GetMouseButtonDown(int button) => buttonsDown.Contains(button);
    }
}
