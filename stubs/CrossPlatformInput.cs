// Stand-in for the Standard Assets' cross-platform input: the on-screen joystick's axes, which the host
// sets as a player's thumb would.
using System.Collections.Generic;

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static void SetAxis(string name, float value) { axes[name] = value; }
        public static float GetAxis(string name) { return axes.TryGetValue(name, out float v) ? v : 0; }
    }
}
