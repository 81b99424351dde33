// Stand-in for Unity's Instantiate: clones a GameObject hierarchy, copying each component's fields
// and pointing references inside the clone at the clone, then wakes it. Not Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Clonador
    {
        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        public static Object Clonar(Object original, Vector3? pos, Quaternion? rot, Transform padre)
        {
            GameObject goOriginal = original as GameObject ?? (original as Component)?.gameObject;
            // An Object that is neither a GameObject nor a Component comes back as itself in this
            // stub, unlike Unity, where Instantiate returns a new copy of it, such as a material
            // or another asset.
            if (goOriginal == null) return original;
            var mapa = new Dictionary<Object, Object>();
            GameObject copia;
            Mundo.dormido++;
            try
            {
                copia = CopiarJerarquia(goOriginal, mapa);
                copia.name = goOriginal.name + "(Clone)";
                foreach (var par in mapa.ToList())
                    if (par.Key is Component c && !(c is Transform)) CopiarCampos(c, (Component)par.Value, mapa);
                if (padre != null) copia.transform.SetParent(padre, false);
                copia.escena = padre != null ? padre.root.gameObject.escena : SceneManagement.SceneManager.activa;
                foreach (Transform t in copia.GetComponentsInChildren<Transform>(true)) t.gameObject.escena = copia.escena;
                if (pos.HasValue) { copia.transform.position = pos.Value; copia.transform.rotation = rot.Value; }
            }
            finally { Mundo.dormido--; }
            if (Mundo.dormido == 0) Mundo.DespertarTodo(mapa.Values.OfType<GameObject>());
            return mapa[original];
        }

        static GameObject CopiarJerarquia(GameObject o, Dictionary<Object, Object> mapa)
        {
            var g = new GameObject(o.name, o.transform.GetType());
            g.tag = o.tag; g.layer = o.layer;
            if (!o.activeSelf) g.SetActive(false);
            mapa[o] = g;
            mapa[o.transform] = g.transform;
            g.transform.localPosition = o.transform.localPosition;
            g.transform.localRotation = o.transform.localRotation;
            g.transform.localScale = o.transform.localScale;
            CopiarCamposDe(o.transform, g.transform, o.transform.GetType(), typeof(Transform), null);
            foreach (Component c in o.componentes)
            {
                if (c is Transform || c.destruido) continue;
                Component n = g.AgregarSinDespertar(c.GetType());
                mapa[c] = n;
            }
            foreach (Transform h in o.transform.hijos)
            {
                GameObject hg = CopiarJerarquia(h.gameObject, mapa);
                hg.transform.SetParent(g.transform, false);
            }
            return g;
        }

        static void CopiarCampos(Component de, Component a, Dictionary<Object, Object> mapa)
        {
            if (de is Behaviour bd) ((Behaviour)a).enabled = bd.enabled;
            Type tope = de is MonoBehaviour ? typeof(MonoBehaviour) : de is Behaviour ? typeof(Behaviour) : typeof(Component);
            CopiarCamposDe(de, a, de.GetType(), tope, mapa);
        }

        /// <summary>
        /// Every instance field is copied here, including private, non-serialized and dictionary
        /// fields. Unity copies only serialized fields, so on a Unity clone the other fields keep
        /// the values their initializers give.
        /// </summary>
        static void CopiarCamposDe(object de, object a, Type t, Type tope, Dictionary<Object, Object> mapa)
        {
            for (; t != null && t != tope; t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(Flags))
                {
                    if (f.IsInitOnly && !f.FieldType.IsValueType && !(typeof(IList).IsAssignableFrom(f.FieldType) || typeof(IDictionary).IsAssignableFrom(f.FieldType))) continue;
                    object v = Copiar(f.GetValue(de), mapa);
                    if (f.IsInitOnly && f.GetValue(a) is IList la && v is IList lv) { la.Clear(); foreach (object x in lv) la.Add(x); continue; }
                    if (f.IsInitOnly && f.GetValue(a) is IDictionary da && v is IDictionary dv) { da.Clear(); foreach (DictionaryEntry x in dv) da[x.Key] = x.Value; continue; }
                    f.SetValue(a, v);
                }
        }

        static object Copiar(object v, Dictionary<Object, Object> mapa)
        {
            switch (v)
            {
                case null: return null;
                case Object o: return mapa != null && mapa.TryGetValue(o, out Object n) ? n : o;
                case Array arr:
                    {
                        var c = (Array)arr.Clone();
                        if (c.Rank == 1) for (int i = 0; i < c.Length; i++) c.SetValue(Copiar(arr.GetValue(i), mapa), i);
                        return c;
                    }
                case IList l when v.GetType().IsGenericType:
                    {
                        var c = (IList)Activator.CreateInstance(v.GetType());
                        foreach (object x in l) c.Add(Copiar(x, mapa));
                        return c;
                    }
                case IDictionary d when v.GetType().IsGenericType:
                    {
                        var c = (IDictionary)Activator.CreateInstance(v.GetType());
                        foreach (DictionaryEntry x in d) c[x.Key] = Copiar(x.Value, mapa);
                        return c;
                    }
                default: return v;
            }
        }
    }
}
