// Stand-in for CnControls' virtual joystick input: reads the axes the host's typed input sets.
using UnityEngine;

namespace CnControls
{
    public static class CnInputManager
    {
        public static float GetAxis(string axisName) => Input.GetAxis(axisName);
    }
}
