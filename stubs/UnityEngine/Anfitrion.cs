// The stand-in's host surface: not Unity API. host/ and the tests use it to do what the Unity
// editor or player would: build a scene's objects, run frames, feed input, send messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Anfitrion
    {
        /// <summary>Builds the objects of a scene index when it loads (the host's scenes).</summary>
        public static Action<int> constructorEscenas;
        /// <summary>What happened (scene loads and unloads), in order.</summary>
        public static readonly List<string> registro = new List<string>();
        public static Action<string> alRegistrar;

        internal static void Registrar(string s) { registro.Add(s); alRegistrar?.Invoke(s); }

        /// <summary>A new, empty world: no objects, time 0, no input, scene 0 loaded.</summary>
        public static void Reiniciar(string carpetaDatos)
        {
            foreach (GameObject go in Mundo.objetos.ToList()) { go.destruido = true; foreach (Component c in go.componentes) c.destruido = true; }
            Mundo.Reiniciar();
            Time.Reiniciar();
            Input.Reiniciar();
            SceneManagement.SceneManager.Reiniciar();
            UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.Reiniciar();
            Camera.main = null;
            AudioListener.volume = 1;
            Random.InitState(1);
            registro.Clear();
            constructorEscenas = null;
            Application.persistentDataPath = carpetaDatos;
        }

        /// <summary>Builds objects as a scene holds them: fields are set before any Awake runs.</summary>
        public static void Construir(Action construir) => Construir(construir, SceneManagement.SceneManager.activa);
        internal static void Construir(Action construir, int escena)
        {
            int antes = Mundo.objetos.Count, escenaAntes = Mundo.escenaEnConstruccion;
            Mundo.dormido++;
            Mundo.escenaEnConstruccion = escena;
            List<GameObject> nuevos;
            try { construir(); }
            finally
            {
                Mundo.dormido--;
                Mundo.escenaEnConstruccion = escenaAntes;
                nuevos = Mundo.objetos.Skip(antes).ToList();
            }
            if (Mundo.dormido == 0) Mundo.DespertarTodo(nuevos);
        }

        internal static void ConstruirEscena(int indice)
        {
            if (constructorEscenas != null) Construir(() => constructorEscenas(indice), indice);
        }

        public static void Fotogramas(int n, float paso = 1 / 30f) { for (int i = 0; i < n; i++) Mundo.Fotograma(paso); }
        public static void Segundos(float s, float paso = 1 / 30f) => Fotogramas(Mathf.CeilToInt(s / paso - 1e-4f), paso);

        public static void Tecla(KeyCode k, bool abajo)
        {
            if (abajo && Input.teclas.Add(k)) Input.bajadas.Add(k);
            if (!abajo) Input.teclas.Remove(k);
        }
        public static void Eje(string eje, float valor) => Input.ejes[eje] = valor;
        public static void Toques(params Touch[] t) { Input.toques.Clear(); Input.toques.AddRange(t); }

        /// <summary>Sends a message (OnTriggerEnter, an animation event…) to every script of an object.</summary>
        public static void Mensaje(GameObject go, string metodo, params object[] args) => Mundo.Mensaje(go, metodo, args);
    }
}
