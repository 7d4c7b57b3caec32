// Stand-in for the engine's input, clock, log and cursor: the host part sets what a frame holds.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        public static Dictionary<string, float> axes = new Dictionary<string, float>();
        public static HashSet<string> buttons = new HashSet<string>();
        public static HashSet<string> lastFrameButtons = new HashSet<string>();

        /// <summary>
        /// An axis never set reads 0 in this stub, unlike Unity, which throws for an unknown axis.
        /// </summary>
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float value) ? value : 0;
        public static bool GetButton(string buttonName) => buttons.Contains(buttonName);
        public static bool GetButtonDown(string buttonName) => buttons.Contains(buttonName) && !lastFrameButtons.Contains(buttonName);
    }

    public static class Time
    {
        public static float deltaTime;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public enum CursorLockMode
    {
        None,
        Locked
    }

    public static class Cursor
    {
        public static CursorLockMode lockState;
    }
}
