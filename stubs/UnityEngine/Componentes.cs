// Stand-in for Unity's built-in components: colliders and physics queries (no simulation), rigid
// bodies, audio (nothing is heard), animator (parameters and the state the host sets; no clips),
// renderers, materials, particles, camera and lights (nothing draws). Not Unity.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode { Acceleration, Impulse }
    public enum QueryTriggerInteraction { UseGlobal, Ignore }

    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask m) => m.value;
    }

    public class Collider : Component
    {
        bool habilitado = true;
        public bool enabled { get => habilitado; set => habilitado = value; }
        public bool isTrigger;
        internal virtual Bounds Local => new Bounds(Vector3.zero, Vector3.one);
        public Bounds bounds
        {
            get
            {
                Bounds l = Local;
                Vector3 s = transform.lossyScale;
                return new Bounds(transform.TransformPoint(l.center), new Vector3(Math.Abs(l.size.x * s.x), Math.Abs(l.size.y * s.y), Math.Abs(l.size.z * s.z)));
            }
        }
    }
    public class BoxCollider : Collider { public Vector3 center; public Vector3 size = Vector3.one; internal override Bounds Local => new Bounds(center, size); }
    public class SphereCollider : Collider { public Vector3 center; public float radius = 0.5f; internal override Bounds Local => new Bounds(center, Vector3.one * radius * 2); }
    public class CapsuleCollider : Collider { public Vector3 center; public float radius = 0.5f, height = 2; internal override Bounds Local => new Bounds(center, new Vector3(radius * 2, height, radius * 2)); }
    /// <summary>
    /// A mesh collider counts as a unit box around its transform in this stub, unlike Unity, which
    /// uses the shape of its mesh.
    /// </summary>
    public class MeshCollider : Collider { }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool isKinematic, useGravity = true, freezeRotation;
        public float mass = 1;
        public Quaternion rotation { get => transform.rotation; set => transform.rotation = value; }
        public void MovePosition(Vector3 p) => transform.position = p;
        public void MoveRotation(Quaternion r) => transform.rotation = r;
        public void AddForce(Vector3 f, ForceMode m) { if (!isKinematic) velocity += m == ForceMode.Impulse ? f / mass : f * Time.fixedDeltaTime; }
        /// <summary>
        /// The radius and the upward modifier are ignored here, so a body at any distance gets the
        /// full force. In Unity the force falls off with distance and gives nothing past the
        /// radius.
        /// </summary>
        public void AddExplosionForce(float f, Vector3 p, float r, float arriba = 0) { if (!isKinematic) velocity += (transform.position - p).normalized * f / mass * Time.fixedDeltaTime; }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
        public float distance;
    }

    public class Collision
    {
        public GameObject gameObject;
        public Collider collider;
        public Transform transform => gameObject?.transform;
        public ContactPoint[] contacts = new ContactPoint[0];
    }
    public struct ContactPoint { public Vector3 point; }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
        static IEnumerable<Collider> Colisionadores(int mascara, QueryTriggerInteraction q) =>
            Mundo.objetos.ToList().Where(g => g && g.activeInHierarchy && ((1 << g.layer) & mascara) != 0)
                .SelectMany(g => g.GetComponents<Collider>()).Where(c => c.enabled && !(c.isTrigger && q == QueryTriggerInteraction.Ignore));

        public static bool Raycast(Ray r, out RaycastHit hit, float max, int mascara, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal) => Raycast(r.origin, r.direction, out hit, max, mascara, q);
        /// <summary>
        /// Rays here test each collider's axis-aligned bounds, not its shape as in Unity, so a
        /// sphere or capsule is hit as if it were its box.
        /// </summary>
        public static bool Raycast(Vector3 o, Vector3 d, out RaycastHit hit, float max, int mascara, QueryTriggerInteraction q)
        {
            hit = default;
            var rayo = new Ray(o, d);
            float mejor = max;
            bool dio = false;
            foreach (Collider c in Colisionadores(mascara, q))
            {
                // As in Unity, a collider that holds the ray's origin is not hit.
                if (!c.bounds.Contains(o) && c.bounds.IntersectRay(rayo, out float dist) && dist <= mejor)
                {
                    mejor = dist; dio = true;
                    hit = new RaycastHit { collider = c, distance = dist, point = rayo.GetPoint(dist) };
                }
            }
            return dio;
        }
        public static Collider[] OverlapSphere(Vector3 p, float r, int mascara) => OverlapSphere(p, r, mascara, QueryTriggerInteraction.UseGlobal);
        public static Collider[] OverlapSphere(Vector3 p, float r, int mascara, QueryTriggerInteraction q) =>
            Colisionadores(mascara, q).Where(c => (c.bounds.ClosestPoint(p) - p).magnitude <= r).ToArray();
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool loop, playOnAwake = true;
        /// <summary>The clips played on this source, in order (what a listener would have heard).</summary>
        public readonly List<AudioClip> reproducidos = new List<AudioClip>();
        /// <summary>From Play until Stop: clips have no length here.</summary>
        public bool isPlaying { get; private set; }
        public void Play() { reproducidos.Add(clip); isPlaying = true; }
        public void PlayOneShot(AudioClip c) => reproducidos.Add(c);
        public void Stop() { isPlaying = false; }
    }

    public static class AudioListener { public static float volume = 1; }

    public struct AnimatorStateInfo
    {
        internal string estado;
        public bool IsName(string n) => estado == n || (estado != null && estado.EndsWith("." + n));
    }

    public class Animator : Behaviour
    {
        public readonly Dictionary<string, object> parametros = new Dictionary<string, object>();
        /// <summary>The state the host puts the animator in (GetCurrentAnimatorStateInfo(0).IsName).</summary>
        public string estado = "";
        public float speed = 1;
        // No clips play, so root motion never moves: the root stays where the transform is.
        public Vector3 deltaPosition => Vector3.zero;
        public Vector3 rootPosition { get => transform.position; set { } }
        public void SetBool(string n, bool v) => parametros[n] = v;
        public void SetFloat(string n, float v) => parametros[n] = v;
        /// <summary>
        /// The value is set at once here, and dampTime and deltaTime are ignored. Unity moves the
        /// parameter toward the value over dampTime.
        /// </summary>
        public void SetFloat(string n, float v, float dampTime, float deltaTime) => parametros[n] = v;
        public void SetInteger(string n, int v) => parametros[n] = v;
        /// <summary>
        /// A trigger is kept as true here and is never reset, unlike Unity, which clears it once a
        /// transition uses it.
        /// </summary>
        public void SetTrigger(string n) => parametros[n] = true;
        public bool GetBool(string n) => parametros.TryGetValue(n, out object v) && v is bool b && b;
        public float GetFloat(string n) => parametros.TryGetValue(n, out object v) && v is float f ? f : 0;
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int capa) => new AnimatorStateInfo { estado = estado };
    }

    public class Sprite : Object { }

    public class Shader : Object
    {
        /// <summary>
        /// Any name gives a new shader here, unlike Unity, which returns null for a shader it
        /// cannot find.
        /// </summary>
        public static Shader Find(string n) => new Shader { name = n };
    }

    public class Material : Object
    {
        public Color color = Color.white;
        public Vector2 mainTextureOffset;
        readonly Dictionary<string, object> valores = new Dictionary<string, object>();
        public Material(Shader s) { }
        public void SetFloat(string n, float v) => valores[n] = v;
        public float GetFloat(string n) => valores.TryGetValue(n, out object v) ? (float)v : 0;
        // Keywords are apart from properties: a shader keyword may share a property's name.
        readonly HashSet<string> palabras = new HashSet<string>();
        public void EnableKeyword(string k) => palabras.Add(k);
    }

    public class Renderer : Component
    {
        bool habilitado = true;
        public bool enabled { get => habilitado; set => habilitado = value; }
        Material mat;
        public Material material { get => mat ??= new Material((Shader)null); set => mat = value; }
    }
    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() => isPlaying = false;
    }

    public enum LightType { Spot }
    public class Light : Behaviour { public LightType type; }

    public class Camera : Behaviour
    {
        static Camera principal;
        public static Camera main
        {
            get => principal ? principal : principal = Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.CompareTag("MainCamera"));
            set => principal = value;
        }
        public float fieldOfView = 60;
        public bool orthographic;
        public float orthographicSize = 5;

        // A plain pinhole projection (orthographic when set) through the camera's transform.
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 l = transform.InverseTransformPoint(p);
            float esc = orthographic ? Screen.height / (2 * orthographicSize) : Screen.height / (2 * l.z * Mathf.Tan(fieldOfView * Mathf.Deg2Rad / 2));
            return new Vector3(Screen.width / 2f + l.x * esc, Screen.height / 2f + l.y * esc, l.z);
        }
        public Vector3 ScreenToWorldPoint(Vector3 s)
        {
            float z = s.z;
            float esc = orthographic ? Screen.height / (2 * orthographicSize) : (z == 0 ? 1 : Screen.height / (2 * z * Mathf.Tan(fieldOfView * Mathf.Deg2Rad / 2)));
            return transform.TransformPoint(new Vector3((s.x - Screen.width / 2f) / esc, (s.y - Screen.height / 2f) / esc, z));
        }
        public Ray ScreenPointToRay(Vector3 s)
        {
            Vector3 a = ScreenToWorldPoint(new Vector3(s.x, s.y, 1));
            return orthographic ? new Ray(a, transform.forward) : new Ray(transform.position, a - transform.position);
        }
    }
}
