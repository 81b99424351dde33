// Stand-in for the Unity player loop: object registry, messages, frames, coroutines, invokes and
// destruction. Not Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Mundo
    {
        public const int EscenaPersistente = -1;
        public static List<GameObject> objetos = new List<GameObject>();
        public static List<(Object obj, float cuando)> destrucciones = new List<(Object, float)>();
        public static int escenaEnConstruccion;
        public static int dormido;

        public class Invocacion { public string metodo; public float cuando, intervalo; }

        public static void Reiniciar()
        {
            objetos = new List<GameObject>();
            destrucciones = new List<(Object, float)>();
            escenaEnConstruccion = 0;
            dormido = 0;
        }

        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        static MethodInfo Metodo(Type t, string nombre, int args)
        {
            for (; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(Flags | BindingFlags.DeclaredOnly))
                    if (m.Name == nombre && m.GetParameters().Length == args) return m;
            }
            return null;
        }

        /// <summary>Calls a message method by name, as Unity does; a returned IEnumerator runs as a coroutine.</summary>
        public static void Mensaje(Component c, string nombre, params object[] args)
        {
            if (!(c is MonoBehaviour mb) || c.destruido) return;
            MethodInfo m = Metodo(c.GetType(), nombre, args.Length) ?? (args.Length == 1 ? Metodo(c.GetType(), nombre, 0) : null);
            if (m == null) return;
            object r;
            // An exception from the called method is unwrapped and rethrown, so it leaves
            // Fotograma and stops the rest of that frame. Unity logs an exception from a script
            // message and goes on calling the other scripts.
            try { r = m.Invoke(c, m.GetParameters().Length == 0 ? null : args); }
            catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
            if (r is IEnumerator rutina) mb.StartCoroutine(rutina);
        }

        public static void Mensaje(GameObject go, string nombre, params object[] args)
        {
            foreach (Component c in go.componentes.ToList())
                if (!(c is Behaviour b) || b.enabled || nombre.StartsWith("On")) Mensaje(c, nombre, args);
        }

        public static void Despertar(Component c)
        {
            if (!(c is Behaviour b) || b.despierto || !c.gameObject.activeInHierarchy) return;
            b.despierto = true;
            Mensaje(c, "Awake");
            if (b.enabled && !c.destruido) Mensaje(c, "OnEnable");
        }

        public static void CambioActivo(GameObject go, bool ahora)
        {
            if (dormido > 0) return;
            foreach (Behaviour b in go.GetComponentsInChildren<Behaviour>(true).ToList())
            {
                if (ahora)
                {
                    if (!b.gameObject.activeInHierarchy) continue;
                    if (!b.despierto) Despertar(b);
                    else if (b.enabled) Mensaje(b, "OnEnable");
                }
                else if (b.despierto && b.enabled)
                {
                    // Deactivating an object stops its coroutines, as in Unity.
                    if (b is MonoBehaviour mb) { foreach (Coroutine co in mb.corrutinas) co.terminada = true; }
                    Mensaje(b, "OnDisable");
                }
            }
        }

        /// <summary>Wakes every behaviour created while the world slept (a scene being built, a clone).</summary>
        public static void DespertarTodo(IEnumerable<GameObject> gos)
        {
            foreach (GameObject go in gos.ToList())
                foreach (Component c in go.componentes.ToList())
                    if (!c.destruido) Despertar(c);
        }

        public static void DestruirAhora(Object obj)
        {
            if (obj.destruido) return;
            if (obj is GameObject go)
            {
                foreach (Transform h in go.transform.hijos.ToList()) DestruirAhora(h.gameObject);
                foreach (Component c in go.componentes.ToList())
                {
                    if (c is Behaviour b && b.despierto)
                    {
                        if (b.enabled && go.activeInHierarchy) Mensaje(b, "OnDisable");
                        Mensaje(b, "OnDestroy");
                    }
                    c.destruido = true;
                }
                go.destruido = true;
                go.transform.parent?.hijos.Remove(go.transform);
                objetos.Remove(go);
            }
            else if (obj is Component c)
            {
                if (c is Behaviour b && b.despierto)
                {
                    if (b.enabled && c.gameObject.activeInHierarchy) Mensaje(b, "OnDisable");
                    Mensaje(b, "OnDestroy");
                }
                c.destruido = true;
                c.gameObject.componentes.Remove(c);
            }
            else obj.destruido = true;
        }

        static IEnumerable<MonoBehaviour> Activos() =>
            objetos.ToList().Where(g => g && g.activeInHierarchy)
                .SelectMany(g => g.componentes.OfType<MonoBehaviour>().ToList())
                .Where(b => b && b.enabled && b.despierto);

        public static void Fotograma(float paso)
        {
            Time.Avanzar(paso);
            // Start, before the first Update of each behaviour; those created meanwhile too.
            for (bool hubo = true; hubo;)
            {
                hubo = false;
                foreach (MonoBehaviour b in Activos().Where(b => !b.iniciado))
                {
                    if (b.iniciado || !b.isActiveAndEnabled) continue;
                    b.iniciado = true; hubo = true;
                    Mensaje(b, "Start");
                }
            }
            // FixedUpdate runs exactly once per Fotograma, whatever paso is. Unity runs it on its
            // own fixed timestep, so zero, one or several times per frame.
            foreach (MonoBehaviour b in Activos()) if (b.iniciado && b.isActiveAndEnabled) Mensaje(b, "FixedUpdate");
            foreach (MonoBehaviour b in Activos()) if (b.iniciado && b.isActiveAndEnabled) Mensaje(b, "Update");
            foreach (GameObject go in objetos.ToList())
            {
                foreach (MonoBehaviour b in go.componentes.OfType<MonoBehaviour>().ToList())
                {
                    if (!b || b.destruido) continue;
                    // Invokes run while the behaviour exists, even if disabled.
                    foreach (Invocacion inv in b.invocaciones.ToList())
                    {
                        if (inv.cuando > Time.time || !b.invocaciones.Contains(inv)) continue;
                        if (inv.intervalo > 0) inv.cuando += inv.intervalo; else b.invocaciones.Remove(inv);
                        Mensaje(b, inv.metodo);
                    }
                    foreach (Coroutine co in b.corrutinas.ToList()) if (co.fotogramaInicio != Time.frameCount) co.Avanzar();
                    b.corrutinas.RemoveAll(co => co.terminada);
                }
            }
            // The animators' step: scripts beside an Animator get OnAnimatorMove.
            foreach (MonoBehaviour b in Activos()) if (b.iniciado && b.isActiveAndEnabled && b.GetComponent<Animator>() is Animator a && a.enabled) Mensaje(b, "OnAnimatorMove");
            foreach (MonoBehaviour b in Activos()) if (b.iniciado && b.isActiveAndEnabled) Mensaje(b, "LateUpdate");
            foreach (var d in destrucciones.ToList())
            {
                if (d.cuando > Time.time) continue;
                destrucciones.Remove(d);
                DestruirAhora(d.obj);
            }
            SceneManagement.SceneManager.ProcesarCargas();
            Input.DespuesDeFotograma();
        }
    }

    public class YieldInstruction { }
    public class CustomYieldInstruction : YieldInstruction, IEnumerator
    {
        public virtual bool keepWaiting => false;
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public void Reset() { }
    }
    public sealed class WaitForSeconds : YieldInstruction { internal float segundos; public WaitForSeconds(float s) { segundos = s; } }
    public sealed class WaitUntil : CustomYieldInstruction { readonly Func<bool> p; public WaitUntil(Func<bool> p) { this.p = p; } public override bool keepWaiting => !p(); }

    public sealed class Coroutine : YieldInstruction
    {
        readonly MonoBehaviour duenio;
        readonly Stack<IEnumerator> pila = new Stack<IEnumerator>();
        internal bool terminada;
        internal readonly int fotogramaInicio = Time.frameCount;
        Func<bool> espera;

        internal Coroutine(MonoBehaviour duenio, IEnumerator rutina)
        {
            this.duenio = duenio;
            pila.Push(rutina);
        }

        internal void Avanzar()
        {
            if (terminada) return;
            if (!duenio || !duenio.gameObject.activeInHierarchy) { terminada = true; return; }
            if (espera != null) { if (!espera()) return; espera = null; }
            while (pila.Count > 0 && !terminada)
            {
                IEnumerator e = pila.Peek();
                bool sigue;
                // An exception from the routine propagates out of Avanzar, and so out of
                // StartCoroutine or Fotograma. Unity logs it and ends only that coroutine.
                try { sigue = e.MoveNext(); }
                catch (TargetInvocationException ex) { throw ex.InnerException; }
                if (terminada) return;
                if (!sigue) { pila.Pop(); continue; }
                object y = e.Current;
                switch (y)
                {
                    case null: return;
                    case WaitForSeconds w: { float fin = Time.time + w.segundos; espera = () => Time.time >= fin - 1e-5f; return; }
                    case Coroutine c: espera = () => c.terminada; return;
                    case AsyncOperation op: espera = () => op.isDone; return;
                    case CustomYieldInstruction cy: if (cy.keepWaiting) { espera = () => !cy.keepWaiting; return; } continue;
                    case IEnumerator anidada: pila.Push(anidada); continue;
                    default: return;
                }
            }
            if (pila.Count == 0) terminada = true;
        }
    }
}
