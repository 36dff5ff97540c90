// Stand-in for the Unity engine's Input. No device is here: whoever plays the device (the example or a
// test) sets the axes and presses the buttons; a press or release shows for one frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static readonly HashSet<string> held = new HashSet<string>();
        static readonly HashSet<string> down = new HashSet<string>();
        static readonly HashSet<string> up = new HashSet<string>();

        public static bool multiTouchEnabled { get; set; }

        public static float GetAxis(string axisName)
        {
            return axes.TryGetValue(axisName, out var value) ? value : 0f;
        }

        public static bool GetButton(string buttonName)
        {
            return held.Contains(buttonName);
        }

        public static bool GetButtonDown(string buttonName)
        {
            return down.Contains(buttonName);
        }

        public static bool GetButtonUp(string buttonName)
        {
            return up.Contains(buttonName);
        }

        /// <summary>The device: moves an axis to a value in -1..1.</summary>
        public static void SetAxis(string axisName, float value)
        {
            axes[axisName] = Mathf.Clamp(value, -1f, 1f);
        }

        /// <summary>The device: presses a button, down from this frame until released.</summary>
        public static void PressButton(string buttonName)
        {
            if (held.Add(buttonName))
                down.Add(buttonName);
        }

        /// <summary>The device: lets a button go.</summary>
        public static void ReleaseButton(string buttonName)
        {
            if (held.Remove(buttonName))
                up.Add(buttonName);
        }

        internal static void EndFrame()
        {
            down.Clear();
            up.Clear();
        }

        internal static void Reset()
        {
            axes.Clear();
            held.Clear();
            EndFrame();
        }
    }
}
