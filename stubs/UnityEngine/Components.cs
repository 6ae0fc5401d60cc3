// Stand-ins for the engine's built-in components and assets: they keep what the game sets on them.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView { get; set; } = 60f;
        public float nearClipPlane { get; set; } = 0.3f;
        public int cullingMask { get; set; } = -1;
        public float[] layerCullDistances { get; set; } = new float[32];

        // The enabled camera of an active object tagged MainCamera.
        public static Camera main
        {
            get
            {
                return Host.objects.Where(g => g.tag == "MainCamera" && g.activeInHierarchy)
                    .Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
            }
        }

        /// <summary>
        /// The world point comes back unchanged, where Unity projects it to screen pixels.
        /// </summary>
        public Vector3 WorldToScreenPoint(Vector3 position) { return position; }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> _values = new Dictionary<string, object>();

        public float speed { get; set; } = 1f;

        public void SetFloat(string name, float value) { _values[name] = value; }
        public void SetBool(string name, bool value) { _values[name] = value; }
        public void SetTrigger(string name) { _values[name] = true; }
        public float GetFloat(string name) { return _values.TryGetValue(name, out object v) ? (float)v : 0f; }
        public bool GetBool(string name) { return _values.TryGetValue(name, out object v) && (bool)v; }
    }

    public class AudioSource : Behaviour
    {
        public float pitch { get; set; } = 1f;
    }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        public Material material { get; set; }
        public Material sharedMaterial { get { return material; } set { material = value; } }
    }

    public class SkinnedMeshRenderer : Renderer { }

    public class TrailRenderer : Renderer { }

    public class ParticleSystem : Component
    {
        public float emissionRate { get; set; }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
    }

    public class Collider : Component { }

    public class BoxCollider : Collider { }

    // Moves by the motion asked and stops on a flat ground at y = 0.
    public class CharacterController : Collider
    {
        public bool isGrounded { get; private set; }

        /// <summary>
        /// Only the ground at y = 0 stops the motion here. Other colliders are passed through and
        /// no OnControllerColliderHit is sent, unlike Unity.
        /// </summary>
        public void Move(Vector3 motion)
        {
            Vector3 p = transform.position + motion;
            isGrounded = p.y <= 0;
            if (isGrounded) p.y = 0;
            transform.position = p;
        }
    }

    public class ControllerColliderHit
    {
        public Collider collider { get; set; }
    }

    public class Shader : Object
    {
        /// <summary>
        /// Any name gives a new shader here, where Unity gives null for a shader it cannot find.
        /// </summary>
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    public class Texture : Object { }

    public class Texture2D : Texture { }

    public class Material : Object
    {
        readonly Dictionary<string, Texture> _textures = new Dictionary<string, Texture>();
        readonly Dictionary<string, Vector2> _offsets = new Dictionary<string, Vector2>();

        public Shader shader { get; set; }

        public void SetTexture(string propertyName, Texture texture) { _textures[propertyName] = texture; }
        public Texture GetTexture(string propertyName) { return _textures.TryGetValue(propertyName, out Texture t) ? t : null; }
        public void SetTextureOffset(string propertyName, Vector2 offset) { _offsets[propertyName] = offset; }
        public Vector2 GetTextureOffset(string propertyName) { return _offsets.TryGetValue(propertyName, out Vector2 o) ? o : new Vector2(0, 0); }
    }
}
