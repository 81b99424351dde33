/*
 * Runs the game headless: it picks a data folder, hooks the host's scene builder and log output,
 * loads scene 0 and then steps frames of 1/30 s until 60 s of unscaled time have passed. After
 * each frame it reports changes to presentacionInicial. Once the player's movAnimRbdy has a
 * GestorEscena and 2.5 s more have passed, Guardar runs the save-point sequence once. Every frame
 * goes through Fotograma, which counts caught exceptions in errores, and Main returns 1 if any
 * were caught or if scene 0 produced no ControlPersistencia.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

/// <summary>
/// The start: does the host's part in the Unity stand-in. Loads scene 0 (the title), runs about a
/// minute of game time at 30 frames a second, saves at the first map's save point, and prints the
/// save file, the presentation, each scene load and where the player ends.
/// Usage: dotnet run --project host [data folder]   (default: ./partida)
/// </summary>
public static class Program
{
    const float Paso = 1 / 30f;
    const float Duracion = 60f;

    static int errores;
    // Loaded scenes (index → name) as of the last scene event, to show what a single load unloads.

    public static int Main(string[] args)
    {
        // With no argument and a current folder of /juego, this resolves to /juego/partida; a
        // relative argument is made absolute against the current folder.
        string carpeta = Path.GetFullPath(args.Length > 0 ? args[0] : Path.Combine(Directory.GetCurrentDirectory(), "partida"));
        Directory.CreateDirectory(carpeta);
        string archivo = Path.Combine(carpeta, "datos.dat");
        // Taken before any scene loads, so that a later File.Exists tells a save that was read
        // apart from one the first frame created.
        bool habia = File.Exists(archivo);

        Anfitrion.Reiniciar(carpeta);
        Anfitrion.alRegistrar = linea => Console.WriteLine(Marca() + "escena " + linea);
        Debug.salida = m => Console.WriteLine(Marca() + "log: " + m);
        // Called with a build index: 0 builds the title scene, map indices build the map plus a
        // save point at (2, 0, 6), and any other index builds nothing here.
        Anfitrion.constructorEscenas = indice =>
        {
            if (indice == 0)
            {
                Escenas.ConstruirEscena0();
            }
            else if (Escenas.EsMapa(indice))
            {
                Escenas.ConstruirMapa(indice);
                Escenas.ConstruirPuntoGuardado(new Vector3(2, 0, 6));
            }
        };

        Console.WriteLine("Carpeta de datos: " + carpeta);
        Console.WriteLine(habia ? "datos.dat existe: la partida se leerá de él" : "datos.dat no existe: se hará una partida nueva");

        SceneManager.LoadScene(0);
        // The singleton is checked only after one frame has run the load of scene 0.
        Fotograma();

        ControlPersistencia cp = ControlPersistencia.controlPersistencia;
        if (cp == null)
        {
            Console.WriteLine("ERROR: la escena 0 no despertó ningún ControlPersistencia");
            return 1;
        }
        if (habia)
        {
            Console.WriteLine(Marca() + "datos.dat leído: escena guardada " + cp.numEscenaGuardado + ", guardados " + cp.numSaves);
        }
        else
        {
            Console.WriteLine(Marca() + (File.Exists(archivo) ? "datos.dat creado (partida nueva guardada)" : "ERROR: datos.dat no se creó"));
        }
        int presentacion = cp.presentacionInicial;
        Console.WriteLine(Marca() + "presentacionInicial antes: " + presentacion +
            (presentacion == 0 ? " (la presentación se verá)" : " (ya vista: se salta)"));

        bool guardado = false;
        float mapaListo = -1;
        // At Paso = 1/30 and Duracion = 60 this is roughly 1800 frames.
        while (Time.unscaledTime < Duracion)
        {
            Fotograma();
            cp = ControlPersistencia.controlPersistencia;
            if (cp != null && cp.presentacionInicial != presentacion)
            {
                presentacion = cp.presentacionInicial;
                Console.WriteLine(Marca() + "presentacionInicial ahora: " + presentacion);
            }

            // Once the map has set the player up, walk into its save point and save there.
            GameObject jugador = GameObject.FindGameObjectWithTag("Player");
            // A non-null ge marks the map as set up; mapaListo stamps that frame, the save runs
            // 2.5 s later, and guardado keeps it to a single time.
            if (!guardado && jugador != null && jugador.GetComponent<movAnimRbdy>().ge != null)
            {
                if (mapaListo < 0)
                {
                    mapaListo = Time.unscaledTime;
                }
                else if (Time.unscaledTime - mapaListo >= 2.5f)
                {
                    Guardar(jugador);
                    guardado = true;
                }
            }
        }

        GameObject pj = GameObject.FindGameObjectWithTag("Player");
        cp = ControlPersistencia.controlPersistencia;
        Console.WriteLine();
        Console.WriteLine("Fin tras " + Time.unscaledTime.ToString("F1") + " s de juego (" + Time.frameCount + " fotogramas)");
        Console.WriteLine("Escena activa: " + SceneManager.GetActiveScene().buildIndex + " " + SceneManager.GetActiveScene().name +
            " (escenas cargadas: " + SceneManager.sceneCount + ")");
        Console.WriteLine(pj != null ? "Jugador en " + pj.transform.position + ", mirando a " + pj.transform.eulerAngles.y.ToString("F0") + "°" : "No hay jugador");
        if (cp != null)
        {
            Console.WriteLine("presentacionInicial después: " + cp.presentacionInicial + ", escena guardada " + cp.numEscenaGuardado +
                ", guardados " + cp.numSaves + " [" + string.Join(", ", cp.savesList) + "]");
        }
        GestorSlots gs = UnityEngine.Object.FindObjectOfType<GestorSlots>();
        if (gs != null)
        {
            var objetos = new System.Collections.Generic.List<string>();
            // Only slots holding an item are listed, each with its slot index and count.
            for (int i = 0; i < gs.slots.Length; i++)
            {
                if (gs.slots[i].objeto) objetos.Add(i + " " + gs.slots[i].objeto.nombreObjeto + " x" + gs.slots[i].cantidad);
            }
            Console.WriteLine("Inventario: " + (objetos.Count > 0 ? string.Join(", ", objetos) : "vacío"));
        }
        Console.WriteLine("datos.dat " + (File.Exists(archivo) ? "existe" : "no existe") + "; excepciones: " + errores);
        return errores == 0 ? 0 : 1;
    }

    /// <summary>
    /// The save point, as the player does it: enter its trigger, press Interaccion, press Save on
    /// the save panel, then Close.
    /// </summary>
    static void Guardar(GameObject jugador)
    {
        // The steps follow the player's order: enter the trigger, press and release Interaccion on
        // separate frames, then wait 30 frames (1 s) before checking that the save panel's Canvas
        // is enabled.
        GameObject punto = GameObject.Find("PuntoGuardado");
        Console.WriteLine(Marca() + "el jugador entra en el punto de guardado");
        Anfitrion.Mensaje(jugador, "OnTriggerEnter", punto.GetComponent<Collider>());
        Fotograma();
        Pulsar("Interfaz/CanvasAccionesPj/PanelAccionesPj/Interaccion", EventTriggerType.PointerDown);
        Fotograma();
        Pulsar("Interfaz/CanvasAccionesPj/PanelAccionesPj/Interaccion", EventTriggerType.PointerUp);
        for (int i = 0; i < 30; i++) Fotograma();
        bool panel = GameObject.Find("Interfaz/CanvasGuardar").GetComponent<Canvas>().enabled;
        Console.WriteLine(Marca() + "panel de guardado " + (panel ? "abierto" : "NO abierto"));
        Pulsar("Interfaz/CanvasGuardar/B_Guardar", EventTriggerType.PointerClick);
        // The counters are read straight after the click, before another frame runs, so they show
        // what guardarPartida did synchronously.
        ControlPersistencia cp = ControlPersistencia.controlPersistencia;
        Console.WriteLine(Marca() + "guardado: guardados " + cp.numSaves + ", presentacionInicial " + cp.presentacionInicial +
            ", escena guardada " + cp.numEscenaGuardado);
        Fotograma();
        Pulsar("Interfaz/CanvasGuardar/B_Cerrar", EventTriggerType.PointerClick);
        // The trigger is left only after Close, so the point's trigger stays entered while the
        // panel is open.
        Anfitrion.Mensaje(jugador, "OnTriggerExit", punto.GetComponent<Collider>());
        Fotograma();
        // Prints true when restringirMov is false, that is, when the player can move again.
        Console.WriteLine(Marca() + "panel cerrado, control devuelto: " + !jugador.GetComponent<movAnimRbdy>().restringirMov);
    }

    static void Pulsar(string ruta, EventTriggerType tipo)
    {
        GameObject go = GameObject.Find(ruta);
        // The object is found by its full hierarchy path, and pointerPress is set to that same
        // object before the event is sent.
        ExecuteEvents.Puntero(go, tipo, new PointerEventData { pointerPress = go });
    }

    /// <summary>One frame; an exception in a script is printed and the run goes on.</summary>
    static void Fotograma()
    {
        try
        {
            // Exactly one frame of Paso seconds per call; an exception ends only that frame, and
            // the run continues with the next.
            Anfitrion.Fotogramas(1, Paso);
        }
        catch (Exception e)
        {
            errores++;
            Console.WriteLine(Marca() + "EXCEPCIÓN: " + e);
        }
    }

    /// <summary>
    /// Time in seconds with two decimals, padded to six characters: 12.3456 becomes "[ 12.35 s] ".
    /// </summary>
    static string Marca() => "[" + Time.unscaledTime.ToString("F2").PadLeft(6) + " s] ";
}
