// Stand-in for Unity's Object, GameObject, Component, Behaviour and MonoBehaviour. Not Unity: a
// plain object model that lets the game's scripts run (see README, "stubs/").
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destruido;
        string nombre;
        public virtual string name { get => nombre; set => nombre = value; }

        public static bool operator ==(Object a, Object b)
        {
            bool an = a is null || a.destruido, bn = b is null || b.destruido;
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !(o is null) && !o.destruido;
        public override bool Equals(object o) => o is Object u ? this == u : o == null && destruido;
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name + " (" + GetType().FullName + ")";

        public static void Destroy(Object obj) => Destroy(obj, 0);
        public static void Destroy(Object obj, float t)
        {
            if (obj is null || obj.destruido) return;
            Mundo.destrucciones.Add((obj, Time.time + t));
        }
        public static void DontDestroyOnLoad(Object obj)
        {
            GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
            if (go != null) go.transform.root.gameObject.escena = Mundo.EscenaPersistente;
        }

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();
        public static T[] FindObjectsOfType<T>() where T : Object => (T[])FindObjectsOfType(typeof(T));
        public static Object[] FindObjectsOfType(Type t)
        {
            var res = new List<Object>();
            foreach (GameObject go in Mundo.objetos.ToList())
            {
                if (!go || !go.activeInHierarchy) continue;
                if (t.IsAssignableFrom(typeof(GameObject))) { res.Add(go); continue; }
                foreach (Component c in go.componentes)
                    if (t.IsInstanceOfType(c) && c && (!(c is Behaviour b) || b.enabled)) res.Add(c);
            }
            Array arr = Array.CreateInstance(t, res.Count);
            for (int i = 0; i < res.Count; i++) arr.SetValue(res[i], i);
            return (Object[])arr;
        }

        public static T Instantiate<T>(T original) where T : Object => (T)Clonador.Clonar(original, null, null, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Clonador.Clonar(original, position, rotation, null);
    }

    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject => go;
        public Transform transform => go?.transform;
        public override string name { get => go?.name; set { if (go != null) go.name = value; } }
        public string tag { get => go.tag; set => go.tag = value; }
        public bool CompareTag(string t) => go.tag == t;
        public T GetComponent<T>() => go.GetComponent<T>();
        public T GetComponentInChildren<T>() => go.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>() => go.GetComponentsInChildren<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive) => go.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInParent<T>() => go.GetComponentInParent<T>();
    }

    public class Behaviour : Component
    {
        bool habilitado = true;
        internal bool despierto, iniciado;
        public bool enabled
        {
            get => habilitado;
            set
            {
                if (habilitado == value) return;
                habilitado = value;
                if (go == null || !go.activeInHierarchy || !despierto) return;
                Mundo.Mensaje(this, value ? "OnEnable" : "OnDisable");
            }
        }
        public bool isActiveAndEnabled => habilitado && go != null && go.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        internal readonly List<Coroutine> corrutinas = new List<Coroutine>();
        internal readonly List<Mundo.Invocacion> invocaciones = new List<Mundo.Invocacion>();

        public static void print(object m) => Debug.Log(m);

        public Coroutine StartCoroutine(IEnumerator rutina)
        {
            var c = new Coroutine(this, rutina);
            corrutinas.Add(c);
            c.Avanzar();
            return c;
        }
        public void StopAllCoroutines() { foreach (var c in corrutinas) c.terminada = true; }

        public void InvokeRepeating(string metodo, float t, float intervalo) => invocaciones.Add(new Mundo.Invocacion { metodo = metodo, cuando = Time.time + t, intervalo = intervalo });
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> componentes = new List<Component>();
        internal int escena;
        bool activo = true;
        /// <summary>
        /// This is a plain field that accepts any string, and FindGameObjectsWithTag with an
        /// unknown tag gives an empty array. In Unity, setting or searching for a tag not defined
        /// in the Tag Manager throws a UnityException.
        /// </summary>
        public string tag = "Untagged";
        public int layer;
        public Transform transform { get; private set; }

        public GameObject(string name, params Type[] tipos)
        {
            this.name = name;
            escena = Mundo.escenaEnConstruccion;
            Mundo.objetos.Add(this);
            Type tt = tipos.FirstOrDefault(t => typeof(Transform).IsAssignableFrom(t)) ?? typeof(Transform);
            transform = (Transform)AgregarSinDespertar(tt);
            foreach (Type t in tipos) if (t != tt) AddComponent(t);
        }

        public bool activeSelf => activo;
        public bool activeInHierarchy => activo && !destruido && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public bool CompareTag(string t) => tag == t;

        public void SetActive(bool valor)
        {
            if (activo == valor) return;
            bool antes = activeInHierarchy;
            activo = valor;
            bool ahora = activeInHierarchy;
            if (antes != ahora) Mundo.CambioActivo(this, ahora);
        }

        internal Component AgregarSinDespertar(Type t)
        {
            var c = (Component)Activator.CreateInstance(t, true);
            c.go = this;
            componentes.Add(c);
            return c;
        }
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type t)
        {
            Component c = AgregarSinDespertar(t);
            if (Mundo.dormido == 0) Mundo.Despertar(c);
            return c;
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public Component GetComponent(Type t) => componentes.FirstOrDefault(c => t.IsInstanceOfType(c) && !c.destruido);
        public T[] GetComponents<T>() => componentes.Where(c => c is T && !c.destruido).Cast<T>().ToArray();
        public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);
        public T GetComponentInChildren<T>(bool includeInactive) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
        public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var res = new List<T>();
            if (!includeInactive && !activeInHierarchy) return res.ToArray();
            res.AddRange(GetComponents<T>());
            foreach (Transform h in transform.hijos.ToList())
                res.AddRange(h.gameObject.GetComponentsInChildren<T>(includeInactive));
            return res.ToArray();
        }
        /// <summary>
        /// This walks up from this object through every parent, active or not. Unity's
        /// parameterless GetComponentInParent only returns components on active GameObjects.
        /// </summary>
        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T c = t.gameObject.GetComponent<T>();
                if (c != null) return c;
            }
            return default;
        }

        public static GameObject Find(string ruta)
        {
            string[] partes = ruta.TrimStart('/').Split('/');
            foreach (GameObject go in Mundo.objetos.ToList())
            {
                if (!go || !go.activeInHierarchy || go.name != partes[partes.Length - 1]) continue;
                Transform t = go.transform;
                bool ok = true;
                for (int i = partes.Length - 2; i >= 0 && ok; i--)
                {
                    t = t.parent;
                    ok = t != null && t.name == partes[i];
                }
                if (ok && (!ruta.StartsWith("/") || t.parent == null)) return go;
            }
            return null;
        }
        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
        public static GameObject[] FindGameObjectsWithTag(string tag) =>
            Mundo.objetos.Where(g => g && g.tag == tag && g.activeInHierarchy).ToArray();
    }

    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
    /// <summary>
    /// The arguments are dropped here, while Unity's RangeAttribute keeps them in its public min
    /// and max fields.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)] public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    [AttributeUsage(AttributeTargets.Field)] public class TextAreaAttribute : Attribute { public TextAreaAttribute() { } }
}
