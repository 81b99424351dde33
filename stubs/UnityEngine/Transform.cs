// Stand-in for Unity's Transform: a parent/child hierarchy with local position, rotation and scale.
// Not Unity.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Only Self exists in this stub; Unity's Space also has World.
    /// </summary>
    public enum Space { Self }

    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> hijos = new List<Transform>();
        Transform padre;
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent { get => padre; set => SetParent(value, true); }
        public Transform root { get { Transform t = this; while (t.padre != null) t = t.padre; return t; } }
        public int childCount => hijos.Count;
        public Transform GetChild(int i) => hijos[i];
        public IEnumerator GetEnumerator() => hijos.ToArray().GetEnumerator();

        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 pos = position; Quaternion rot = rotation;
            bool antes = gameObject.activeInHierarchy;
            padre?.hijos.Remove(this);
            padre = p;
            if (p != null) { p.hijos.Add(this); gameObject.escena = p.root.gameObject.escena; }
            // World position and rotation are kept, but localScale is left as it was; with
            // worldPositionStays, Unity also adjusts the local scale to keep the world scale.
            if (worldPositionStays) { position = pos; rotation = rot; }
            bool ahora = gameObject.activeInHierarchy;
            if (antes != ahora) Mundo.CambioActivo(gameObject, ahora);
        }

        public Transform Find(string ruta)
        {
            Transform t = this;
            foreach (string parte in ruta.Split('/'))
            {
                Transform encontrado = null;
                foreach (Transform h in t.hijos) if (h.name == parte) { encontrado = h; break; }
                if (encontrado == null) return null;
                t = encontrado;
            }
            return t;
        }

        public Vector3 lossyScale => padre == null ? localScale : Vector3.Scale(padre.lossyScale, localScale);
        public Vector3 position
        {
            get => padre == null ? localPosition : padre.TransformPoint(localPosition);
            set => localPosition = padre == null ? value : padre.InverseTransformPoint(value);
        }
        public Quaternion rotation
        {
            get => padre == null ? localRotation : padre.rotation * localRotation;
            set => localRotation = padre == null ? value : Quaternion.Inverse(padre.rotation) * value;
        }
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }
        public Vector3 forward { get => rotation * Vector3.forward; set => rotation = Quaternion.LookRotation(value); }
        public Vector3 right => rotation * Vector3.right;
        public Vector3 up => rotation * Vector3.up;

        public Vector3 TransformPoint(Vector3 p) => position + rotation * Vector3.Scale(lossyScale, p);
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 l = Quaternion.Inverse(rotation) * (p - position), s = lossyScale;
            return new Vector3(s.x == 0 ? 0 : l.x / s.x, s.y == 0 ? 0 : l.y / s.y, s.z == 0 ? 0 : l.z / s.z);
        }

        public void Translate(Vector3 d) => Translate(d, Space.Self);
        public void Translate(Vector3 d, Space s) => position += s == Space.Self ? rotation * d : d;
        public void Rotate(Vector3 e) => Rotate(e, Space.Self);
        public void Rotate(Vector3 e, Space s)
        {
            Quaternion q = Quaternion.Euler(e);
            if (s == Space.Self) localRotation = localRotation * q;
            else rotation = q * rotation;
        }
        public void Rotate(Vector3 axis, float angle) => Rotate(axis, angle, Space.Self);
        public void Rotate(Vector3 axis, float angle, Space s)
        {
            Quaternion q = Quaternion.AngleAxis(angle, axis);
            if (s == Space.Self) localRotation = localRotation * q;
            else rotation = q * rotation;
        }
        public void LookAt(Vector3 p) => LookAt(p, Vector3.up);
        public void LookAt(Vector3 p, Vector3 up) { if ((p - position).sqrMagnitude > 0) rotation = Quaternion.LookRotation(p - position, up); }
    }
}
