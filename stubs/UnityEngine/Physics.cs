// Part of the stand-in for the engine (see shared/ENGINE.md): physics parts that hold values. There is no
// solver: a Rigidbody only moves by its velocity, nothing collides, and Raycast finds nothing.
namespace UnityEngine
{
    public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }

    public sealed class Rigidbody : Component
    {
        [SerializeField] private Vector3 m_Velocity;
        [SerializeField] private bool m_UseGravity = true;
        [SerializeField] private bool m_IsKinematic;
        [SerializeField] private float m_Mass = 1f;

        public Vector3 velocity { get { return m_Velocity; } set { m_Velocity = value; } }
        public bool useGravity { get { return m_UseGravity; } set { m_UseGravity = value; } }
        public bool isKinematic { get { return m_IsKinematic; } set { m_IsKinematic = value; } }
        public float mass { get { return m_Mass; } set { m_Mass = value > 0f ? value : 1e-7f; } }

        /// <summary>
        /// Velocity changes at once and isKinematic is ignored here, while in Unity a force takes
        /// effect at the next physics step and a kinematic body takes no force at all.
        /// </summary>
        public void AddForce(Vector3 force, ForceMode mode)
        {
            switch (mode)
            {
                case ForceMode.Force: m_Velocity += force / m_Mass * Time.fixedDeltaTime; break;
                case ForceMode.Acceleration: m_Velocity += force * Time.fixedDeltaTime; break;
                case ForceMode.Impulse: m_Velocity += force / m_Mass; break;
                case ForceMode.VelocityChange: m_Velocity += force; break;
            }
        }
        public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }
    }

    public class Collider : Component
    {
        [SerializeField] private bool m_IsTrigger;
        public bool isTrigger { get { return m_IsTrigger; } set { m_IsTrigger = value; } }
    }

    public sealed class BoxCollider : Collider { }

    public sealed class SphereCollider : Collider
    {
        [SerializeField] private float m_Radius = 0.5f;
        public float radius { get { return m_Radius; } set { m_Radius = value; } }
    }

    public sealed class WheelCollider : Collider { }

    public class Collision
    {
        internal Collision(GameObject other) { gameObject = other; }
        public GameObject gameObject { get; }
    }

    public struct Ray
    {
        internal Vector3 m_Origin, m_Direction;
        public Ray(Vector3 origin, Vector3 direction) { m_Origin = origin; m_Direction = direction.normalized; }
    }

    public struct RaycastHit
    {
        public Vector3 point { get; set; }
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default;
            return false;
        }
    }
}
