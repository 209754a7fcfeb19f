// Stand-in for Cinemachine: a virtual camera that keeps what it follows and looks at, and a
// target group that keeps its weighted targets. Nothing moves the camera.
using System;
using UnityEngine;

namespace Cinemachine
{
    public class CinemachineVirtualCamera : MonoBehaviour
    {
        public Transform Follow;
        public Transform LookAt;
    }

    public class CinemachineTargetGroup : MonoBehaviour
    {
        [Serializable]
        public struct Target
        {
            public Transform target;
            public float weight;
        }

        public Target[] m_Targets = new Target[0];
    }
}
