// Stand-in for Unity's standard assets (UnityStandardAssets.CrossPlatformInput): keeps the axis values.
using System.Collections.Generic;

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        private static Dictionary<string, float> axes = new Dictionary<string, float>();

        public static void SetAxis(string name, float value) { axes[name] = value; }

        public static float GetAxis(string name) { return axes.GetValueOrDefault(name); }
    }
}
