// Stand-in for Unity's SceneManager: the build settings' scene list, single and additive loads,
// unloads. Scenes are not files here: a loaded scene holds what the host builds for its index.
// Not Unity.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        internal readonly int indice;
        internal Scene(int indice) { this.indice = indice; }
        public int buildIndex => indice;
        public string name => indice < 0 ? "DontDestroyOnLoad" : SceneManager.Nombre(indice);
    }

    public static class SceneManager
    {
        internal static List<int> cargadas = new List<int> { 0 };
        internal static int activa;
        static readonly List<(int indice, LoadSceneMode modo, bool descargar, AsyncOperation op)> pendientes = new List<(int, LoadSceneMode, bool, AsyncOperation)>();
        static string[] nombres;

        /// <summary>The scene list of ProjectSettings/EditorBuildSettings.asset, found above the running program.</summary>
        internal static string[] Nombres()
        {
            if (nombres != null) return nombres;
            for (DirectoryInfo d = new DirectoryInfo(AppContext.BaseDirectory); d != null; d = d.Parent)
            {
                string f = Path.Combine(d.FullName, "ProjectSettings", "EditorBuildSettings.asset");
                if (!File.Exists(f)) continue;
                nombres = File.ReadAllLines(f).Select(l => l.Trim()).Where(l => l.StartsWith("path:"))
                    .Select(l => Path.GetFileNameWithoutExtension(l.Substring(5).Trim())).ToArray();
                return nombres;
            }
            return nombres = new string[0];
        }
        internal static string Nombre(int i) => i < Nombres().Length ? Nombres()[i] : "";
        static int Indice(string nombre)
        {
            int i = Array.IndexOf(Nombres(), nombre);
            if (i < 0) throw new ArgumentException("Scene '" + nombre + "' is not in the build settings");
            return i;
        }

        public static int sceneCount => cargadas.Count;
        public static Scene GetActiveScene() => new Scene(activa);

        public static void LoadScene(int i) => LoadScene(i, LoadSceneMode.Single);
        public static void LoadScene(int i, LoadSceneMode m) => LoadSceneAsync(i, m);
        public static AsyncOperation LoadSceneAsync(int i) => LoadSceneAsync(i, LoadSceneMode.Single);
        /// <summary>
        /// The index is not checked against the build list here, so any index loads whatever the
        /// host builds for it. Unity logs an error for an index outside the list and loads nothing.
        /// </summary>
        public static AsyncOperation LoadSceneAsync(int i, LoadSceneMode m)
        {
            var op = new AsyncOperation();
            pendientes.Add((i, m, false, op));
            return op;
        }
        /// <summary>
        /// The last loaded scene can be unloaded here, which leaves no scene loaded. Unity refuses
        /// this and returns null.
        /// </summary>
        public static AsyncOperation UnloadSceneAsync(int i)
        {
            var op = new AsyncOperation();
            pendientes.Add((i, LoadSceneMode.Single, true, op));
            return op;
        }
        public static AsyncOperation UnloadSceneAsync(string n) => UnloadSceneAsync(Indice(n));

        /// <summary>Runs at the end of a frame: the loads and unloads asked for during it.</summary>
        internal static void ProcesarCargas()
        {
            while (pendientes.Count > 0)
            {
                var p = pendientes[0];
                pendientes.RemoveAt(0);
                if (p.descargar)
                {
                    foreach (GameObject go in Mundo.objetos.ToList())
                        if (go.escena == p.indice && go.transform.parent == null) Mundo.DestruirAhora(go);
                    cargadas.Remove(p.indice);
                    if (activa == p.indice && cargadas.Count > 0) activa = cargadas[0];
                    Anfitrion.Registrar("descargada " + p.indice + " " + Nombre(p.indice));
                }
                else
                {
                    if (p.modo == LoadSceneMode.Single)
                    {
                        foreach (GameObject go in Mundo.objetos.ToList())
                            if (go && go.escena != Mundo.EscenaPersistente && go.transform.parent == null) Mundo.DestruirAhora(go);
                        foreach (int i in cargadas) Anfitrion.Registrar("descargada " + i + " " + Nombre(i));
                        cargadas.Clear();
                        activa = p.indice;
                    }
                    cargadas.Add(p.indice);
                    Anfitrion.Registrar("cargada " + p.indice + " " + Nombre(p.indice) + (p.modo == LoadSceneMode.Additive ? " (encima)" : ""));
                    Anfitrion.ConstruirEscena(p.indice);
                }
                p.op.isDone = true;
            }
        }

        internal static void Reiniciar() { cargadas = new List<int> { 0 }; activa = 0; pendientes.Clear(); }
    }
}
