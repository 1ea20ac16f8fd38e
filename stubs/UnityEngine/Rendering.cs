// Part of the stand-in for the engine (see shared/ENGINE.md): cameras, sprites, textures, materials,
// particles and gizmos, which only hold values here; nothing is drawn.
namespace UnityEngine
{
    public enum CameraClearFlags { Skybox = 1, Color = 2, SolidColor = 2, Depth = 3, Nothing = 4 }

    public sealed class Camera : Behaviour
    {
        [SerializeField] private float m_NearClipPlane = 0.3f;
        [SerializeField] private float m_FarClipPlane = 1000f;
        [SerializeField] private CameraClearFlags m_ClearFlags = CameraClearFlags.Skybox;
        [SerializeField] private Rect m_Rect = new Rect(0, 0, 1, 1);
        [SerializeField] private bool m_Orthographic;
        [SerializeField] private float m_OrthographicSize = 5f;
        [SerializeField] private int m_CullingMask = -1;

        public float nearClipPlane { get { return m_NearClipPlane; } set { m_NearClipPlane = value; } }
        public float farClipPlane { get { return m_FarClipPlane; } set { m_FarClipPlane = value; } }
        public CameraClearFlags clearFlags { get { return m_ClearFlags; } set { m_ClearFlags = value; } }
        public Rect rect { get { return m_Rect; } set { m_Rect = value; } }
        public bool orthographic { get { return m_Orthographic; } set { m_Orthographic = value; } }
        public float orthographicSize { get { return m_OrthographicSize; } set { m_OrthographicSize = value; } }
        public int cullingMask { get { return m_CullingMask; } set { m_CullingMask = value; } }
    }

    public class Sprite : Object { }

    public class Texture2D : Object { }

    public class Material : Object { }

    // Emit and Play only count; no particle flies.
    public sealed class ParticleSystem : Component
    {
        private int m_ParticleCount;
        private bool m_Playing;
        public int particleCount { get { return m_ParticleCount; } }
        public bool isPlaying { get { return m_Playing; } }
        /// <summary>
        /// The count only rises and has no cap, while in Unity it is limited by maxParticles and
        /// falls as particles expire.
        /// </summary>
        public void Emit(int count) { if (count > 0) m_ParticleCount += count; }
        public void Play() { m_Playing = true; }
    }

    public static class Gizmos
    {
        public static Color color { get; set; } = Color.white;
        public static void DrawRay(Vector3 from, Vector3 direction) { }
    }
}
