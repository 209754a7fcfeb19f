// Stand-ins for UnityEngine's physics. No collision or trigger is detected by itself and Raycast
// finds nothing; CharacterController.Move moves the transform, not below the floor y = 0, and is
// grounded at y <= 0.1. The host's `touch` command or a test raises OnTriggerEnter and the like
// by name, as the engine would.
using System;

namespace UnityEngine
{
    public enum ForceMode { Force, Impulse, VelocityChange }
    public enum CollisionFlags { None = 0, Below = 4 }

    public struct RaycastHit
    {
        public float distance;
        public Collider collider;
        public Transform transform => collider?.transform;
    }
    public struct LayerMask
    {
        static readonly string[] builtIn = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };
        /// <summary>Built-in layers keep Unity's numbers; other names get numbers from 8 up, in first-use order.</summary>
        public static int NameToLayer(string name)
        {
            int i = Array.IndexOf(builtIn, name);
            if (i >= 0) return i;
            int j = Engine.userLayers.IndexOf(name);
            if (j < 0) { Engine.userLayers.Add(name); j = Engine.userLayers.Count - 1; }
            return 8 + j;
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public Rigidbody attachedRigidbody => GetComponentInParent<Rigidbody>();
    }
    public class BoxCollider : Collider { public Vector3 size = Vector3.one; }

    public class Rigidbody : Component
    {
        public float mass = 1f;
        public bool useGravity = true, isKinematic;
        public Vector3 velocity;
        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            if (isKinematic) return;
            velocity += mode == ForceMode.Impulse || mode == ForceMode.VelocityChange ? force / (mode == ForceMode.Impulse ? mass : 1f) : force * Time.fixedDeltaTime / mass;
        }
    }

    /// <summary>Moves its transform; the ring's floor is the plane y = 0, below which it does not go.</summary>
    public class CharacterController : Collider
    {
        public Vector3 velocity { get; private set; }
        public bool isGrounded => transform.position.y <= 0.1f;
        public CollisionFlags Move(Vector3 motion)
        {
            Vector3 p = transform.position + motion;
            transform.position = new Vector3(p.x, Math.Max(p.y, 0f), p.z);
            velocity = Time.deltaTime > 0 ? motion / Time.deltaTime : Vector3.zero;
            return isGrounded ? CollisionFlags.Below : CollisionFlags.None;
        }
    }

    public class Collision
    {
        public Collider collider;
        public GameObject gameObject => collider?.gameObject;
    }
    public class ControllerColliderHit
    {
        public Collider collider;
        public Vector3 moveDirection;
        public Transform transform => collider?.transform;
    }

    public static class Physics
    {
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance = Mathf.Infinity, int layerMask = -1) { hit = default; return false; }
        public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hit, float maxDistance = Mathf.Infinity, int layerMask = -1) { hit = default; return false; }
        public static void IgnoreCollision(Collider a, Collider b, bool ignore = true) { }
    }
}
