// Stand-in for Unity's Time, Input, Debug, Application, Screen and related small statics. Not
// Unity: values the host sets and the frames advance.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime { get; private set; }
        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float fixedDeltaTime = 0.02f;
        public static int frameCount { get; private set; }
        internal static void Avanzar(float paso)
        {
            frameCount++;
            unscaledTime += paso;
            deltaTime = paso * timeScale;
            time += deltaTime;
        }
        internal static void Reiniciar() { timeScale = 1; deltaTime = time = unscaledTime = 0; frameCount = 0; fixedDeltaTime = 0.02f; }
    }

    public enum KeyCode { LeftShift, X }
    public enum TouchPhase { Began }
    public struct Touch
    {
        public TouchPhase phase;
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> teclas = new HashSet<KeyCode>(), bajadas = new HashSet<KeyCode>();
        internal static readonly Dictionary<string, float> ejes = new Dictionary<string, float>();
        internal static readonly List<Touch> toques = new List<Touch>();
        public static Vector3 mousePosition;
        public static bool GetKey(KeyCode k) => teclas.Contains(k);
        public static bool GetKeyDown(KeyCode k) => bajadas.Contains(k);
        /// <summary>
        /// An axis that was never set gives 0 in this stub, unlike Unity, which throws for an axis
        /// not set up in the Input Manager.
        /// </summary>
        public static float GetAxis(string eje) => ejes.TryGetValue(eje, out float v) ? v : 0;
        public static int touchCount => toques.Count;
        public static Touch GetTouch(int i) => toques[i];
        internal static void DespuesDeFotograma() { bajadas.Clear(); }
        internal static void Reiniciar() { teclas.Clear(); bajadas.Clear(); ejes.Clear(); toques.Clear(); mousePosition = Vector3.zero; }
    }

    public static class Debug
    {
        public static Action<string> salida = m => { };
        public static void Log(object m) => salida(m?.ToString());
        /// <summary>
        /// This draws nothing in this stub, unlike Unity, which shows the ray in the Scene view.
        /// </summary>
        public static void DrawRay(Vector3 o, Vector3 d, Color c) { }
    }

    public static class Application
    {
        public static string persistentDataPath = System.IO.Path.GetTempPath();
    }

    public static class SleepTimeout { public const int NeverSleep = -1; public const int SystemSetting = -2; }
    public static class Screen
    {
        public static int sleepTimeout = SleepTimeout.SystemSetting;
        public static int width = 1280, height = 720;
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
    }
}
