// Stand-in for Unity's built-in components: colliders and physics queries (no simulation), rigid
// bodies, audio (nothing is heard), animator (parameters and the state the host sets; no clips),
// renderers, materials, particles, camera and lights (nothing draws). Not Unity.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }
    public enum QueryTriggerInteraction { UseGlobal, Ignore, Collide }
    public enum CollisionDetectionMode { Discrete, Continuous }
    [Flags] public enum RigidbodyConstraints { None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64, FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126 }

    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask m) => m.value;
        public static implicit operator LayerMask(int v) => new LayerMask { value = v };
        public static int GetMask(params string[] nombres) => 0;
        public static int NameToLayer(string n) => 0;
    }

    public class Collider : Component
    {
        bool habilitado = true;
        public bool enabled { get => habilitado; set => habilitado = value; }
        public bool isTrigger;
        public Rigidbody attachedRigidbody => GetComponentInParent<Rigidbody>();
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
        public Vector3 ClosestPoint(Vector3 p) => bounds.ClosestPoint(p);
    }
    public class BoxCollider : Collider { public Vector3 center; public Vector3 size = Vector3.one; internal override Bounds Local => new Bounds(center, size); }
    public class SphereCollider : Collider { public Vector3 center; public float radius = 0.5f; internal override Bounds Local => new Bounds(center, Vector3.one * radius * 2); }
    public class CapsuleCollider : Collider { public Vector3 center; public float radius = 0.5f, height = 2; internal override Bounds Local => new Bounds(center, new Vector3(radius * 2, height, radius * 2)); }
    public class MeshCollider : Collider { public bool convex; }

    public class Rigidbody : Component
    {
        public Vector3 velocity, angularVelocity;
        public bool isKinematic, useGravity = true, freezeRotation;
        public float mass = 1, drag, angularDrag;
        public RigidbodyConstraints constraints;
        public Vector3 position { get => transform.position; set => transform.position = value; }
        public Quaternion rotation { get => transform.rotation; set => transform.rotation = value; }
        public void MovePosition(Vector3 p) => transform.position = p;
        public void MoveRotation(Quaternion r) => transform.rotation = r;
        public void AddForce(Vector3 f) => AddForce(f, ForceMode.Force);
        public void AddForce(Vector3 f, ForceMode m) { if (!isKinematic) velocity += m == ForceMode.Impulse || m == ForceMode.VelocityChange ? f / (m == ForceMode.Impulse ? mass : 1) : f * Time.fixedDeltaTime; }
        public void AddTorque(Vector3 t) { }
        public void AddExplosionForce(float f, Vector3 p, float r, float arriba = 0) { if (!isKinematic) velocity += (transform.position - p).normalized * f / mass * Time.fixedDeltaTime; }
        public void Sleep() { }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point, normal;
        public float distance;
        public Transform transform => collider?.transform;
        public Rigidbody rigidbody => collider?.attachedRigidbody;
    }

    public class Collision
    {
        public GameObject gameObject;
        public Collider collider;
        public Transform transform => gameObject?.transform;
        public Vector3 relativeVelocity;
        public ContactPoint[] contacts = new ContactPoint[0];
    }
    public struct ContactPoint { public Vector3 point, normal; public Collider thisCollider, otherCollider; }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
        static IEnumerable<Collider> Colisionadores(int mascara, QueryTriggerInteraction q) =>
            Mundo.objetos.ToList().Where(g => g && g.activeInHierarchy && ((1 << g.layer) & mascara) != 0)
                .SelectMany(g => g.GetComponents<Collider>()).Where(c => c.enabled && !(c.isTrigger && q == QueryTriggerInteraction.Ignore));

        public static bool Raycast(Vector3 o, Vector3 d) => Raycast(o, d, out _, Mathf.Infinity, -1);
        public static bool Raycast(Vector3 o, Vector3 d, float max) => Raycast(o, d, out _, max, -1);
        public static bool Raycast(Vector3 o, Vector3 d, out RaycastHit hit) => Raycast(o, d, out hit, Mathf.Infinity, -1);
        public static bool Raycast(Vector3 o, Vector3 d, out RaycastHit hit, float max) => Raycast(o, d, out hit, max, -1);
        public static bool Raycast(Ray r, out RaycastHit hit) => Raycast(r.origin, r.direction, out hit, Mathf.Infinity, -1);
        public static bool Raycast(Ray r, out RaycastHit hit, float max) => Raycast(r.origin, r.direction, out hit, max, -1);
        public static bool Raycast(Ray r, out RaycastHit hit, float max, int mascara, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal) => Raycast(r.origin, r.direction, out hit, max, mascara, q);
        public static bool Raycast(Vector3 o, Vector3 d, out RaycastHit hit, float max, int mascara) => Raycast(o, d, out hit, max, mascara, QueryTriggerInteraction.UseGlobal);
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
                    hit = new RaycastHit { collider = c, distance = dist, point = rayo.GetPoint(dist), normal = -rayo.direction };
                }
            }
            return dio;
        }
        public static Collider[] OverlapSphere(Vector3 p, float r) => OverlapSphere(p, r, -1);
        public static Collider[] OverlapSphere(Vector3 p, float r, int mascara) => OverlapSphere(p, r, mascara, QueryTriggerInteraction.UseGlobal);
        public static Collider[] OverlapSphere(Vector3 p, float r, int mascara, QueryTriggerInteraction q) =>
            Colisionadores(mascara, q).Where(c => (c.bounds.ClosestPoint(p) - p).magnitude <= r).ToArray();
        public static void IgnoreCollision(Collider a, Collider b, bool ignorar = true) { }
    }

    public class AudioClip : Object
    {
        public float length = 1;
        public static AudioClip Create(string n, float length) => new AudioClip { name = n, length = length };
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1, pitch = 1, time, spatialBlend;
        public bool loop, mute, playOnAwake = true;
        public Audio.AudioMixerGroup outputAudioMixerGroup;
        bool sonando;
        float fin;
        /// <summary>The clips played on this source, in order (what a listener would have heard).</summary>
        public readonly List<AudioClip> reproducidos = new List<AudioClip>();
        public bool isPlaying => sonando && (loop || Time.time < fin);
        public void Play() { sonando = true; time = 0; fin = Time.time + (clip != null ? clip.length : 0); reproducidos.Add(clip); }
        public void Play(ulong retraso) => Play();
        public void PlayDelayed(float d) => Play();
        public void PlayOneShot(AudioClip c) => reproducidos.Add(c);
        public void PlayOneShot(AudioClip c, float v) => reproducidos.Add(c);
        public void Stop() => sonando = false;
        public void Pause() => sonando = false;
        public void UnPause() => sonando = true;
    }

    public static class AudioListener { public static float volume = 1; public static bool pause; }

    public class RuntimeAnimatorController : Object { }

    public struct AnimatorStateInfo
    {
        internal string estado;
        public float normalizedTime, length;
        public bool IsName(string n) => estado == n || (estado != null && estado.EndsWith("." + n));
        public bool IsTag(string t) => false;
    }

    public class Animator : Behaviour
    {
        public readonly Dictionary<string, object> parametros = new Dictionary<string, object>();
        /// <summary>The state the host puts the animator in (GetCurrentAnimatorStateInfo(0).IsName).</summary>
        public string estado = "";
        public float speed = 1;
        public bool applyRootMotion;
        // No clips play, so root motion never moves: the root stays where the transform is.
        public Vector3 deltaPosition => Vector3.zero;
        public Vector3 rootPosition { get => transform.position; set { } }
        public RuntimeAnimatorController runtimeAnimatorController;
        public void SetBool(string n, bool v) => parametros[n] = v;
        public void SetFloat(string n, float v) => parametros[n] = v;
        public void SetFloat(string n, float v, float dampTime, float deltaTime) => parametros[n] = v;
        public void SetInteger(string n, int v) => parametros[n] = v;
        public void SetTrigger(string n) => parametros[n] = true;
        public void ResetTrigger(string n) => parametros[n] = false;
        public bool GetBool(string n) => parametros.TryGetValue(n, out object v) && v is bool b && b;
        public float GetFloat(string n) => parametros.TryGetValue(n, out object v) && v is float f ? f : 0;
        public int GetInteger(string n) => parametros.TryGetValue(n, out object v) && v is int i ? i : 0;
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int capa) => new AnimatorStateInfo { estado = estado, length = 1 };
        public void Play(string estado) => this.estado = estado;
        public void Play(string estado, int capa) => this.estado = estado;
        public void Play(string estado, int capa, float t) => this.estado = estado;
        public void CrossFade(string estado, float t) => this.estado = estado;
        public void Rebind() { parametros.Clear(); }
    }

    public class Animation : Behaviour
    {
        public bool isPlaying;
        public string reproducida;
        public bool Play() { isPlaying = true; return true; }
        public bool Play(string n) { reproducida = n; isPlaying = true; return true; }
        public void Stop() => isPlaying = false;
    }

    public class Texture : Object { public int width = 1, height = 1; }
    public class Texture2D : Texture { }
    public class Sprite : Object { public Texture2D texture; public Rect rect; }

    public class Shader : Object
    {
        public static Shader Find(string n) => new Shader { name = n };
    }

    public class Material : Object
    {
        public Shader shader;
        public Color color = Color.white;
        public Texture mainTexture;
        public Vector2 mainTextureOffset;
        readonly Dictionary<string, object> valores = new Dictionary<string, object>();
        public Material(Shader s) { shader = s; }
        public Material(Material m) { shader = m.shader; color = m.color; mainTexture = m.mainTexture; mainTextureOffset = m.mainTextureOffset; }
        public void SetColor(string n, Color c) { valores[n] = c; if (n == "_Color") color = c; }
        public Color GetColor(string n) => valores.TryGetValue(n, out object v) ? (Color)v : color;
        public void SetFloat(string n, float v) => valores[n] = v;
        public float GetFloat(string n) => valores.TryGetValue(n, out object v) ? (float)v : 0;
        public void SetTexture(string n, Texture t) => valores[n] = t;
        public void SetTextureOffset(string n, Vector2 o) { valores[n] = o; if (n == "_MainTex") mainTextureOffset = o; }
        public Vector2 GetTextureOffset(string n) => valores.TryGetValue(n, out object v) ? (Vector2)v : mainTextureOffset;
        // Keywords are apart from properties: a shader keyword may share a property's name.
        readonly HashSet<string> palabras = new HashSet<string>();
        public void EnableKeyword(string k) => palabras.Add(k);
        public void DisableKeyword(string k) => palabras.Remove(k);
    }

    public class Renderer : Component
    {
        bool habilitado = true;
        public bool enabled { get => habilitado; set => habilitado = value; }
        Material mat;
        public Material material { get => mat ??= new Material((Shader)null); set => mat = value; }
        public Material sharedMaterial { get => material; set => material = value; }
        public Material[] materials { get => new[] { material }; set => mat = value.Length > 0 ? value[0] : null; }
        public Material[] sharedMaterials { get => materials; set => materials = value; }
        public Bounds bounds => new Bounds(transform.position, transform.lossyScale);
    }
    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }
    public class SpriteRenderer : Renderer { public Sprite sprite; public Color color = Color.white; }
    public class LineRenderer : Renderer { }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public int vecesReproducido;
        public void Play() { isPlaying = true; vecesReproducido++; }
        public void Play(bool conHijos) => Play();
        public void Stop() => isPlaying = false;
        public void Stop(bool conHijos) => Stop();
        public void Clear() { }
        public void Emit(int n) => vecesReproducido++;
    }

    public enum LightType { Spot, Directional, Point }
    public class Light : Behaviour { public float intensity = 1, range = 10, spotAngle = 30; public Color color = Color.white; public LightType type; }

    public class Camera : Behaviour
    {
        static Camera principal;
        public static Camera main
        {
            get => principal ? principal : principal = Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.CompareTag("MainCamera"));
            set => principal = value;
        }
        public float fieldOfView = 60, nearClipPlane = 0.3f, farClipPlane = 1000, depth;
        public bool orthographic;
        public float orthographicSize = 5;
        public Rect rect = new Rect(0, 0, 1, 1);
        public int cullingMask = -1;
        public float aspect => (float)Screen.width / Screen.height;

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
        public Vector3 WorldToViewportPoint(Vector3 p) { Vector3 s = WorldToScreenPoint(p); return new Vector3(s.x / Screen.width, s.y / Screen.height, s.z); }
        public Ray ScreenPointToRay(Vector3 s)
        {
            Vector3 a = ScreenToWorldPoint(new Vector3(s.x, s.y, 1));
            return orthographic ? new Ray(a, transform.forward) : new Ray(transform.position, a - transform.position);
        }
        public Ray ViewportPointToRay(Vector3 v) => ScreenPointToRay(new Vector3(v.x * Screen.width, v.y * Screen.height, 0));
    }
}
