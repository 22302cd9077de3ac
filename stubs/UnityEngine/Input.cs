// Stand-in for the Unity engine: keys held by the host, time, and the log.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        UpArrow, DownArrow, RightArrow, LeftArrow,
        Space
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();

        /// <summary>
        /// True on the frame the key goes down.
        /// </summary>
        public static bool GetKeyDown(KeyCode key)
        {
            return down.Contains(key);
        }

        /// <summary>
        /// "Horizontal": Right or D +1, Left or A -1; "Vertical": Up or W +1, Down or S -1.
        /// </summary>
        public static float GetAxisRaw(string axis)
        {
            if (axis == "Horizontal") {
                return Axis(KeyCode.RightArrow, KeyCode.D) - Axis(KeyCode.LeftArrow, KeyCode.A);
            }
            return axis == "Vertical" ? Axis(KeyCode.UpArrow, KeyCode.W) - Axis(KeyCode.DownArrow, KeyCode.S) : 0;
        }

        public static float GetAxis(string axis)
        {
            return GetAxisRaw(axis);
        }

        static float Axis(KeyCode key, KeyCode other)
        {
            return held.Contains(key) || held.Contains(other) ? 1 : 0;
        }

        internal static void Hold(KeyCode key)
        {
            if (held.Add(key)) {
                pressed.Add(key);
            }
        }

        internal static void ReleaseAll()
        {
            held.Clear();
            pressed.Clear();
            down.Clear();
        }

        internal static void NextFrame()
        {
            down.Clear();
            down.UnionWith(pressed);
            pressed.Clear();
        }
    }

    public static class Time
    {
        public static float deltaTime => 0.02f;

        public static float time { get; internal set; }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    /// <summary>
    /// The log goes to standard error, so a host's own output stays apart.
    /// </summary>
    public static class Debug
    {
        public static void Log(object message)
        {
            Console.Error.WriteLine(message);
        }

        public static void DrawLine(Vector3 start, Vector3 end, Color color = default)
        {
        }
    }
}
