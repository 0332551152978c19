// Stands in for the Unity engine: the player loop, time, input, cursor, logging and quitting.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// The host calls Frame once a frame: the physics step, Start once for each script that has not
    /// started, Update, the coroutines, then any scene load asked for during the frame.
    /// </summary>
    public static class PlayerLoop
    {
        internal static readonly List<(MonoBehaviour owner, IEnumerator routine)> coroutines = new List<(MonoBehaviour, IEnumerator)>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        public static void Frame()
        {
            Physics.Step();
            MonoBehaviour[] scripts = Object.FindObjectsOfType<MonoBehaviour>();
            // One started during this frame's Start or Update ran to its first yield already and
            // resumes next frame.
            var resumed = coroutines.ToArray();
            foreach (MonoBehaviour script in scripts.Where(s => !s.started && Running(s)))
            {
                script.started = true;
                Send(script, "Start");
            }
            foreach (MonoBehaviour script in scripts.Where(s => s.started && Running(s)))
            {
                Send(script, "Update");
            }
            foreach (var coroutine in resumed)
            {
                if (!Running(coroutine.owner) || !coroutine.routine.MoveNext())
                {
                    coroutines.Remove(coroutine);
                }
            }
            Input.down.Clear();
            SceneManager.EndFrame();
        }

        static bool Running(MonoBehaviour script) => script.enabled && script.gameObject.activeInHierarchy;

        // Finds the message by name, private or public, as the engine does.
        internal static void Send(MonoBehaviour script, string message, params object[] args)
        {
            var key = (script.GetType(), message);
            if (!messages.TryGetValue(key, out MethodInfo method))
            {
                method = messages[key] = script.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            }
            method?.Invoke(script, args);
        }
    }

    public static class Time
    {
        public static float timeScale = 1;

        // A fixed frame of 1/60 s.
        public static float deltaTime => timeScale / 60f;
    }

    public enum KeyCode
    {
        E,
        Escape,
        Mouse0
    }

    /// <summary>
    /// The host presses keys and buttons by name and sets axes; a press counts as down on its first
    /// frame only.
    /// </summary>
    public static class Input
    {
        static readonly HashSet<string> held = new HashSet<string>();
        internal static readonly HashSet<string> down = new HashSet<string>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static void Press(string name)
        {
            held.Add(name);
            down.Add(name);
        }

        public static void SetAxis(string name, float value)
        {
            axes[name] = value;
        }

        public static void ReleaseAll()
        {
            held.Clear();
            down.Clear();
            axes.Clear();
        }

        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float value) ? value : 0;
        public static bool GetButton(string buttonName) => held.Contains(buttonName);
        public static bool GetButtonDown(string buttonName) => down.Contains(buttonName);
        public static bool GetKey(KeyCode key) => held.Contains(key.ToString());
        public static bool GetKeyDown(KeyCode key) => down.Contains(key.ToString());
    }

    public enum CursorLockMode
    {
        None,
        Locked,
        Confined
    }

    public static class Cursor
    {
        public static CursorLockMode lockState;
        public static bool visible = true;
    }

    public static class Application
    {
        // The host stops when this is raised.
        public static event Action quitting;

        public static void Quit()
        {
            quitting?.Invoke();
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.Error.WriteLine(message);
        }

        // Editor debug drawing: nothing renders it here.
        public static void DrawRay(Vector3 start, Vector3 dir, Color color)
        {
        }
    }

    // Editor debug drawing: nothing renders it here.
    public static class Gizmos
    {
        public static Color color;

        public static void DrawSphere(Vector3 center, float radius)
        {
        }
    }
}
