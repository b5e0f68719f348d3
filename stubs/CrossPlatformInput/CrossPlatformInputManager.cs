// Stand-in for the cross-platform input package: virtual axes and buttons that input sources (the
// on-screen controls and the host) set and the scripts read.
using System.Collections.Generic;
using UnityEngine;

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static readonly HashSet<string> buttonsDown = new HashSet<string>();

        /// <summary>
        /// A button is down only in the frame it was pressed.
        /// </summary>
        static CrossPlatformInputManager()
        {
            Engine.FrameEnded += buttonsDown.Clear;
        }

        public static float GetAxis(string name)
        {
            return axes.TryGetValue(name, out float value) ? value : 0;
        }

        public static void SetAxis(string name, float value)
        {
            axes[name] = value;
        }

        public static bool GetButtonDown(string name)
        {
            return buttonsDown.Contains(name);
        }

        public static void SetButtonDown(string name)
        {
            buttonsDown.Add(name);
        }
    }

    /// <summary>
    /// The on-screen stick.
    /// </summary>
    public class Joystick : MonoBehaviour
    {
    }
}
