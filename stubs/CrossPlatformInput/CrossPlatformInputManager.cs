// Stand-in for Unity Standard Assets' CrossPlatformInputManager: the on-screen joystick's axes, set by the host.
using System.Collections.Generic;

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static float GetAxis(string name) => axes.TryGetValue(name, out float value) ? value : 0;
        public static void SetAxis(string name, float value) => axes[name] = value;
    }
}
