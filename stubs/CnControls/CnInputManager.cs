// Stand-in for the on-screen stick package: each axis holds the value that the stick (here the
// host or a test) last gave it.
using System.Collections.Generic;

namespace CnControls
{
    public static class CnInputManager
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float value) ? value : 0f;

        public static void SetAxis(string axisName, float value) => axes[axisName] = value;
    }
}
