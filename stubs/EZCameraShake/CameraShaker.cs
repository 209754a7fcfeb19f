// Stand-in for EZ Camera Shake: the camera's shaker; a shake is printed, the camera does not move.
using UnityEngine;

namespace EZCameraShake
{
    public class CameraShaker : MonoBehaviour
    {
        public static CameraShaker Instance;

        void Awake() { Instance = this; }

        public void ShakeOnce(float magnitude, float roughness, float fadeInTime, float fadeOutTime) =>
            Debug.Log($"ShakeOnce magnitude {magnitude} roughness {roughness} fade in {fadeInTime} out {fadeOutTime}");
    }
}
