/*
 * Each test lays out one puzzle in a map, walks the player into it, and works its pieces through
 * pointer events, mouse messages or direct calls. It then checks that the puzzle's solved flag
 * datosMapas[map, 2, 0] stays 0 on a wrong answer and turns 1 on the right one. Preparar installs
 * a scene builder that rebuilds the puzzle at every load of that map and refreshes the ge and
 * puzzle fields. Entrar opens the puzzle, Recibido checks the reward in inventory slot 0, and
 * Recargar reloads the map and checks that the new puzzle instance comes back solved. Time passes
 * through Correr at a fixed 0.02-second step.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// Jobs 24 to 29 and 34: the puzzles. Each is entered with the "Interaccion" button at its trigger.
public class PuzzlesTests : PruebaJuego
{
    /// <summary>
    /// Set once in Preparar; Entrar sends the trigger messages from it.
    /// </summary>
    GameObject jugador;
    /// <summary>
    /// Both are reassigned by the scene builder at every load of the puzzle's map, so after
    /// Recargar they already point at the rebuilt objects. Recargar relies on this to compare the
    /// old puzzle with the new one.
    /// </summary>
    GestorEscena ge;
    GestorPuzzles puzzle;

    static ControlPersistencia CP => ControlPersistencia.controlPersistencia;

    /// <summary>Game time at Unity's fixed step: dials, gears and levers turn in FixedUpdate.</summary>
    static void Correr(float s) => Anfitrion.Segundos(s, 0.02f);

    /// <summary>
    /// The player of scene 0, then map `mapa`, whose scene holds the puzzle piezas builds (again at
    /// each load) in GestorEscena.puzzlesMapa slot 0.
    /// </summary>
    void Preparar(int mapa, Func<GameObject, GestorPuzzles> piezas)
    {
        NuevoControl();
        jugador = Escenas.ConstruirJugador();
        // Any other index, including scenes loaded on top such as the cinematics, gets nothing
        // from this builder.
        Anfitrion.constructorEscenas = i =>
        {
            if (i != mapa) return;
            ge = Escenas.ConstruirMapa(i).GetComponent<GestorEscena>();
            puzzle = piezas(ge.gameObject);
            ge.puzzlesMapa = new[] { puzzle };
        };
        // Two seconds of game time pass so the load is complete before Entrar runs.
        SceneManager.LoadScene(mapa);
        Correr(2);
    }

    /// <summary>The player walks into the puzzle's trigger and presses "Interaccion".</summary>
    void Entrar(FadePuzzles fade)
    {
        // Both sides get the contact, as a real overlap would deliver OnTriggerEnter to each
        // object.
        Anfitrion.Mensaje(jugador, "OnTriggerEnter", puzzle.GetComponent<Collider>());
        Anfitrion.Mensaje(puzzle.gameObject, "OnTriggerEnter", jugador.GetComponent<Collider>());
        Anfitrion.Fotogramas(1);
        GameObject b = GameObject.Find("Interfaz/CanvasAccionesPj/PanelAccionesPj/Interaccion");
        // The button is driven by pointer down and pointer up a frame apart, not by a click.
        ExecuteEvents.Puntero(b, EventTriggerType.PointerDown, new PointerEventData());
        Anfitrion.Fotogramas(1);
        ExecuteEvents.Puntero(b, EventTriggerType.PointerUp, new PointerEventData());
        // The view opens fading from black.
        Image img = fade.GetComponent<Image>();
        // The image is checked right after release, while it is still nearly opaque.
        Assert.True(img.enabled && img.color.a > 0.9f);
    }

    /// <summary>The map loads again (continuing the game) and its new puzzle is restored as solved.</summary>
    void Recargar()
    {
        GestorPuzzles antes = puzzle;
        // Continuing the game reloads the saved map, which runs the builder again and so replaces
        // the puzzle field.
        ge.gce.cargarEscenaInicial();
        Correr(1);
        Assert.NotSame(antes, puzzle);
        Assert.Equal(1, puzzle.puzzleActivado);
        Assert.False(puzzle.GetComponent<Collider>().enabled);
    }

    /// <summary>The reward went to the first inventory slot; the player closes the info panel.</summary>
    static void Recibido(int id)
    {
        Assert.Equal(id, CP.idInventario[0]);
        // Clicking B_Cerrar closes the item's info panel before the test goes on.
        ExecuteEvents.Puntero(GameObject.Find("Interfaz/Inventario/PanelInfo/B_Cerrar"), EventTriggerType.PointerClick, new PointerEventData());
    }


    /// <summary>A puzzle's root: tag Puzzle, its trigger and audio source.</summary>
    static GameObject Pieza<C>(string nombre) where C : Collider
    {
        // Every puzzle sits at (0, 0, 6) with the "Puzzle" tag. The collider type is the caller's
        // choice: a sphere for the levers and a box elsewhere.
        GameObject go = Escenas.Objeto(nombre, null, new Vector3(0, 0, 6));
        go.tag = "Puzzle";
        go.AddComponent<C>().isTrigger = true;
        go.AddComponent<AudioSource>();
        return go;
    }

    static T Hijo<T>(string nombre, Transform padre) where T : Component => Escenas.Objeto(nombre, padre).AddComponent<T>();

    static GameObject Ui(string nombre, Transform padre, Vector3 pos = default)
    {
        // Built with a RectTransform from the start so UI components can be added. It is parented
        // with worldPositionStays false, so pos is taken as a local position.
        var go = new GameObject(nombre, typeof(RectTransform));
        go.transform.SetParent(padre, false);
        go.transform.localPosition = pos;
        return go;
    }

    /// <summary>The puzzle's canvas with its fade image (black, hidden until a fade).</summary>
    static Canvas Lienzo(Transform padre, bool visible, out FadePuzzles fade)
    {
        // Puzzles whose canvas starts hidden (the piano, the keypad and the relics) pass visible
        // as false.
        GameObject c = Ui("CanvasPuzzle", padre);
        Canvas canvas = c.AddComponent<Canvas>();
        canvas.enabled = visible;
        GameObject f = Ui("Fade", c.transform);
        Image img = f.AddComponent<Image>();
        img.color = Color.black;
        // The fade image starts black but disabled, so only a fade makes it appear.
        img.enabled = false;
        fade = f.AddComponent<FadePuzzles>();
        return canvas;
    }

    static Button Boton(Transform padre, UnityAction accion)
    {
        Button b = Ui("B_Salir", padre).AddComponent<Button>();
        // The exit button calls the puzzle's salirPuzzle, which is the path the arrows test
        // clicks.
        b.onClick.AddListener(accion);
        return b;
    }

    /// <summary>The reward, as a pickup item holds it.</summary>
    static GameObject Item(Transform padre, int id, bool activo)
    {
        GameObject go = Escenas.Objeto("Item" + id, padre);
        go.AddComponent<BoxCollider>().isTrigger = true;
        AccionesInventario a = go.AddComponent<AccionesInventario>();
        a.idObjeto = id;
        a.nombreObjeto = "Objeto" + id;
        a.cantidad = 1;
        a.iconoObjeto = new Sprite { name = "Objeto" + id };
        // Rewards that a puzzle reveals start inactive, while the piano's key starts active.
        go.SetActive(activo);
        return go;
    }

    /// <summary>
    /// Builds n clips named "Clip0", "Clip1" and so on.
    /// </summary>
    static AudioClip[] Clips(int n) => Enumerable.Range(0, n).Select(i => Escenas.Clip("Clip" + i)).ToArray();

    // Job 24
    [Fact]
    public void LosEngranajesDelComedorEnCeroDanSuLlave()
    {
        RotacionPuzzle[] e = null;
        FadePuzzles fade = null;
        GestorPuzzleComedor g = null;
        Preparar(9, m =>
        {
            GameObject go = Pieza<BoxCollider>("PuzzleComedor");
            g = go.AddComponent<GestorPuzzleComedor>();
            g.objetoCamara = Hijo<Camera>("CamaraPuzzle", go.transform).gameObject;
            Canvas c = Lienzo(go.transform, true, out fade);
            g.fadePuzzle = fade.GetComponent<Image>();
            g.botonSalir = Boton(c.transform, g.salirPuzzle);
            g.anim = go.AddComponent<Animator>();
            g.itemLLave = Item(go.transform, 4, false);
            Inspector(g, "subtitulosPuzzle", new[] { "A key fell out." });
            Inspector(g, "audiosPuzzle", Clips(2));
            // colPuzzle is left unassigned: the puzzle finds its own trigger.
            e = new RotacionPuzzle[4];
            for (int i = 0; i < 4; i++)
            {
                // Each gear has its own audio source and points back at the manager through g_p_c.
                e[i] = Hijo<RotacionPuzzle>("Engranaje" + i, go.transform);
                e[i].gameObject.AddComponent<AudioSource>();
                e[i].g_p_c = g;
            }
            g.engranajes = e;
            return g;
        });
        Entrar(fade);

        // They start at 90, 180, 270 and 180 and must all come to 0: one turn each leaves two wrong.
        e[0].girarDerecha(); e[1].girarIzquierda(); e[2].girarIzquierda(); e[3].girarDerecha();
        Correr(2);
        // Two gears are still off after the first round, so the flag stays 0.
        Assert.Equal(0, CP.datosMapas[9, 2, 0]);
        // Taking right as -90° and left as +90°, gear 1 goes 180 → 270 → 0 and gear 3 goes 180 →
        // 90 → 0, so all four gears read 0.
        e[1].girarIzquierda(); e[3].girarDerecha();
        Correr(2);
        Assert.Equal(1, CP.datosMapas[9, 2, 0]);
        Assert.True(g.anim.GetBool("ActivarMecanismo"));
        // These 5.5 seconds cover the mechanism animation and the key drop.
        Correr(5.5f);
        Recibido(4);
        Correr(1);
        // The subtitle follows the reward, and the puzzle camera is off by then.
        Assert.Equal("A key fell out.", Bocadillo());
        Assert.False(g.objetoCamara.activeSelf);
        Recargar();
    }

    // Job 25
    [Fact]
    public void LasCuatroPalancasArribaAbrenElCaminoDelPatio()
    {
        PpalancasCuarto[] p = null;
        FadePuzzles fade = null;
        GestorPuzzlePalancas g = null;
        Preparar(10, m =>
        {
            GameObject go = Pieza<SphereCollider>("PuzzlePalancas");
            g = go.AddComponent<GestorPuzzlePalancas>();
            g.objetoCamara = Hijo<Camera>("CamaraPuzzle", go.transform).gameObject;
            Canvas c = Lienzo(go.transform, true, out fade);
            g.fadePuzzle = fade;
            g.imgPuertaAbierta = Ui("PuertaAbierta", c.transform).AddComponent<Image>();
            g.imgPuertaAbierta.enabled = false;
            g.btnSalirPuzzle = Boton(c.transform, g.salirPuzzle);
            p = new PpalancasCuarto[4];
            for (int i = 0; i < 4; i++)
            {
                p[i] = Hijo<PpalancasCuarto>("Palanca" + (i + 1), go.transform);
                p[i].gameObject.AddComponent<AudioSource>();
                // The ids run from 1 to 4, so lever 1 is p[0].
                p[i].id = i + 1;
                p[i].sonidosPalanca = Clips(2);
                // The materials are named so the final check can tell from the renderer's material
                // name which light is on.
                p[i].luzRoja = new Material((Shader)null) { name = "LuzRoja" };
                p[i].LuzVerde = new Material((Shader)null) { name = "LuzVerde" };
                p[i].objetoBombilla = Hijo<MeshRenderer>("Bombilla", p[i].transform).gameObject;
            }
            g.palancas = p;
            return g;
        });
        Entrar(fade);
        // The test waits out the opening fade before the first lever.
        Correr(2.5f);

        // From up, down, up, down: lever 1 flips 1, 3 and 4, which is not the answer; the exit
        // button comes back. Lever 1 again, then 2, 3 and 4 put all four up.
        Anfitrion.Mensaje(p[0].gameObject, "OnMouseUpAsButton");
        // The exit button is locked while a lever moves and becomes usable again 2.5 seconds
        // later.
        Assert.False(g.btnSalirPuzzle.interactable);
        Correr(2.5f);
        Assert.True(g.btnSalirPuzzle.interactable);
        Assert.Equal(0, CP.datosMapas[10, 2, 0]);
        foreach (PpalancasCuarto palanca in p)
        {
            Anfitrion.Mensaje(palanca.gameObject, "OnMouseUpAsButton");
            Correr(2.5f);
        }
        Assert.All(p, x => Assert.Equal("arriba", x.lugar));
        Assert.Equal(1, CP.datosMapas[10, 2, 0]);
        // Solving also writes datosMapas[0, 0, 1]: slot 1 of kind 0 in map 0, the kind that door
        // states use in the map tests.
        Assert.Equal(1, CP.datosMapas[0, 0, 1]);
        Assert.True(g.imgPuertaAbierta.enabled);
        Correr(2.5f);
        // 2.5 seconds after the open-door image appears, the puzzle camera is off.
        Assert.False(g.objetoCamara.activeSelf);
        // The view closes once: no fade to black comes back afterwards.
        Correr(2.5f);
        Assert.False(fade.GetComponent<Image>().enabled);
        Recargar();
        // After the reload every bulb shows LuzVerde, so the solved look is restored along with
        // the flag.
        Assert.All(p, x => Assert.Equal("LuzVerde", x.objetoBombilla.GetComponent<Renderer>().material.name));
    }

    // Job 26
    [Fact]
    public void LaFlechaQueLlenaSuHuecoResuelveElTablero()
    {
        DragFlechas[] f = null;
        FadePuzzles fade = null;
        Button salir = null;
        Preparar(13, m =>
        {
            GameObject go = Pieza<BoxCollider>("PuzzleFlechas");
            var g = go.AddComponent<GestorCondicionesPuz>();
            g.objetoCamara = Hijo<Camera>("CamaraPuzzle", go.transform);
            Canvas c = Lienzo(go.transform, true, out fade);
            g.fp = fade;
            salir = Boton(c.transform, g.salirPuzzle);
            // One row of 14 holes a unit apart; the arrows, all pointing right, start in all but
            // 0, 5, 9 and 13. The answer has hole 5 filled instead of 4.
            var h = new HuecosPuzzle[14];
            for (int i = 0; i < 14; i++)
            {
                // Hole i sits at local x = i, so an arrow that fills hole 5 ends at x 5.
                h[i] = Ui("Hueco" + i, c.transform, new Vector3(i, 0, 0)).AddComponent<HuecosPuzzle>();
                h[i].direccionCorrectaHueco = "derecha";
            }
            for (int i = 0; i < 14; i++)
            {
                // The end holes have no neighbour on their outer side: izquierda is false at hole
                // 0 and derecha is false at hole 13.
                h[i].izquierda = i > 0;
                h[i].derecha = i < 13;
                // Only entries 2 and 3 of hAdyacentes are filled, with the left and right
                // neighbours; the others stay null on this one-row board.
                h[i].hAdyacentes = new[] { null, null, i > 0 ? h[i - 1] : null, i < 13 ? h[i + 1] : null };
            }
            f = new DragFlechas[10];
            for (int i = 0; i < 10; i++)
            {
                f[i] = Ui("Flecha" + i, c.transform).AddComponent<DragFlechas>();
                f[i].dirMovimiento = "derecha";
                // Each arrow knows the manager and the puzzle camera.
                f[i].gcp = g;
                f[i].camaraPuzzle = g.objetoCamara;
            }
            g.hGeneralPuzzle = h;
            g.flechasPuzzle = f;
            // hpuzzle lists the holes that must be filled. The arrows start in holes 1 to 4, 6 to
            // 8 and 10 to 12, so moving f[3] from hole 4 to hole 5 makes the filled set equal
            // hpuzzle.
            g.hpuzzle = new[] { 1, 2, 3, 5, 6, 7, 8, 10, 11, 12 }.Select(i => h[i]).ToArray();
            return g;
        });
        Entrar(fade);

        void Deslizar(DragFlechas flecha, float dx)
        {
            // The mouse goes from (300, 200) to 80 pixels left or right, so the sign of dx picks
            // the direction. Then 1.5 seconds let the slide finish.
            Input.mousePosition = new Vector3(300, 200, 0);
            ExecuteEvents.Puntero(flecha.gameObject, EventTriggerType.BeginDrag, new PointerEventData());
            Input.mousePosition = new Vector3(300 + dx, 200, 0);
            ExecuteEvents.Puntero(flecha.gameObject, EventTriggerType.EndDrag, new PointerEventData());
            Correr(1.5f);
        }
        // The arrow in hole 4 can't slide left into the taken hole 3; right, it fills hole 5.
        Deslizar(f[3], -80);
        // After the blocked move the arrow is still in hole 4 and the puzzle is unsolved.
        Assert.Equal("Hueco4", f[3].huecoActual.name);
        Assert.Equal(0, CP.datosMapas[13, 2, 0]);
        Deslizar(f[3], 80);
        Assert.Equal("Hueco5", f[3].huecoActual.name);
        Assert.Equal(5f, f[3].transform.localPosition.x, 3);
        Assert.Equal(1, CP.datosMapas[13, 2, 0]);
        // Leaving turns the puzzle camera off.
        ExecuteEvents.Puntero(salir.gameObject, EventTriggerType.PointerClick, new PointerEventData());
        // In this puzzle objetoCamara is a Camera, so leaving disables the component rather than a
        // GameObject.
        Assert.False(((GestorCondicionesPuz)puzzle).objetoCamara.enabled);
        Recargar();
    }

    // Job 27
    [Fact]
    public void ElPianoRechazaUnaSecuenciaMalaYConLaBuenaDaSuLlave()
    {
        OprimirTecla[] t = null;
        FadePuzzles fade = null;
        GameObject sentado = null, sangre = null;
        Preparar(50, m =>
        {
            GameObject go = Pieza<BoxCollider>("Piano");
            var g = go.AddComponent<GestorPuzzlePiano>();
            // The canvas starts hidden, and the piano shows it itself.
            Inspector(g, "canvasPuzzle", Lienzo(go.transform, false, out fade));
            Inspector(g, "fadePuzzle", fade);
            // The key row lies flat (keys at 270° on x) and rises along its up, toward -z.
            Transform teclas = Escenas.Objeto("Teclas", go.transform).transform;
            teclas.localRotation = Quaternion.Euler(-90, 0, 0);
            t = new OprimirTecla[4];
            for (int i = 0; i < 4; i++)
            {
                GameObject k = Escenas.Objeto("Tecla" + i, teclas, new Vector3(0.1f * i, 0, 0));
                k.AddComponent<EventTrigger>();
                t[i] = k.AddComponent<OprimirTecla>();
                // The tune is 0 1 2 3 0 1 2.
                Inspector(t[i], "ordenEnSecuencia", i < 3 ? new[] { i + 1, i + 5 } : new[] { 4, 4 });
                Inspector(t[i], "sonidoNota", Escenas.Clip("Nota" + i));
            }
            sentado = Escenas.Objeto("IsaacSentado", null);
            GameObject muerto = Escenas.Objeto("IsaacMuerto", null);
            sangre = Escenas.Objeto("RastroSangre", null);
            muerto.SetActive(false);
            sangre.SetActive(false);
            var cin = Hijo<CinematicaPiano>("CinematicaPiano", null);
            cin.gce = m.GetComponent<GestorCargaEscenas>();
            // The manager and the cinematic get references to the same three figures, which the
            // checks after the reload read.
            foreach (object o in new object[] { g, cin })
            {
                Inspector(o, "isaacSentado", sentado);
                Inspector(o, "isaacMuerto", muerto);
                Inspector(o, "rastroSangre", sangre);
            }
            Inspector(g, "eventsCamPos", Escenas.Objeto("CamPos", go.transform).transform);
            Inspector(g, "eventsCamLookDir", Escenas.Objeto("CamMira", go.transform).transform);
            Inspector(g, "itemLlave", Item(go.transform, 7, true).transform);
            Inspector(g, "contenedorTeclas", teclas);
            Inspector(g, "cinematicaBoss", cin);
            Inspector(g, "clipsPuzzle", Clips(3));
            return g;
        });
        Entrar(fade);

        void Tocar(params int[] notas)
        {
            foreach (int i in notas)
            {
                // Each note is one pointer down, and notes come half a second apart.
                ExecuteEvents.Puntero(t[i].gameObject, EventTriggerType.PointerDown, new PointerEventData());
                Correr(0.5f);
            }
        }
        // This matches the tune except for the last note, which is 3 instead of 2.
        Tocar(0, 1, 2, 3, 0, 1, 3);
        Correr(1);
        Assert.Equal("Incorrect sequence.", Bocadillo());
        Assert.Equal(0, CP.datosMapas[50, 2, 0]);
        Correr(2.5f);
        Tocar(0, 1, 2, 3, 0, 1, 2);
        // The flag is already set right after the seventh correct note, before the "Correct
        // sequence." subtitle appears.
        Assert.Equal(1, CP.datosMapas[50, 2, 0]);
        Correr(2);
        Assert.Equal("Correct sequence.", Bocadillo());
        // The keys rise, the key is given, they go down and the boss cinematic loads on top.
        Correr(14);
        Recibido(7);
        Correr(4);
        // Anfitrion.registro logs scene loads; scene 53 is loaded on top of the map.
        Assert.Contains("cargada 53 CinematicPiano2 (encima)", Anfitrion.registro);
        Recargar();
        // After the reload the seated figure is hidden and the blood trail is shown.
        Assert.False(sentado.activeSelf);
        Assert.True(sangre.activeSelf);
    }

    // Job 28
    [Fact]
    public void ElTecladoConSuCodigoAbreLaPuertaYConOtroSigueCerrado()
    {
        GestorControlAcceso g = null;
        Puertas puerta = null;
        Transform derecha = null;
        FadePuzzles fade = null;
        PulsarTeclas[] teclas = null;
        Preparar(47, m =>
        {
            // The door is map door slot 0, which is why its open state lands in datosMapas[47, 0,
            // 0].
            GameObject p = Escenas.Objeto("PuertaLaboratorio", null, new Vector3(0, 0, 10));
            p.tag = "Puerta";
            p.AddComponent<AudioSource>();
            puerta = p.AddComponent<Puertas>();
            puerta.posicion = p.transform;
            m.GetComponent<GestorEscena>().posicionPuertas = new[] { puerta };
            derecha = Escenas.Objeto("HojaDerecha", p.transform).transform;

            GameObject go = Pieza<BoxCollider>("ControlAcceso");
            // The keypad hangs on a side wall.
            go.transform.rotation = Quaternion.Euler(0, 90, 0);
            g = go.AddComponent<GestorControlAcceso>();
            // The code is held as a string of key digits.
            g.secuenciaCorrecta = "274";
            g.audiosPuzzle = Clips(5);
            Inspector(g, "canvasPuzzle", Lienzo(go.transform, false, out fade));
            Inspector(g, "puertaBloqueada", puerta);
            Inspector(g, "eventsCamPos", Escenas.Objeto("CamPos", go.transform).transform);
            Inspector(g, "eventsCamLookDir", Escenas.Objeto("CamMira", go.transform).transform);
            Inspector(g, "izquierda", Escenas.Objeto("HojaIzquierda", p.transform).transform);
            Inspector(g, "derecha", derecha);
            // The screen: one renderer per key at each of the three positions.
            MeshRenderer[] Pantalla(int n) => Enumerable.Range(0, 4).Select(i =>
            {
                var r = Hijo<MeshRenderer>("Digito" + n + "_" + i, go.transform);
                r.enabled = false;
                return r;
            }).ToArray();
            g.rendDigito1 = Pantalla(1);
            g.rendDigito2 = Pantalla(2);
            g.rendDigito3 = Pantalla(3);
            teclas = new PulsarTeclas[4];
            string[] digitos = { "1", "2", "4", "7" };
            for (int i = 0; i < 4; i++)
            {
                GameObject k = Escenas.Objeto("Tecla" + digitos[i], go.transform);
                k.AddComponent<EventTrigger>();
                teclas[i] = k.AddComponent<PulsarTeclas>();
                Inspector(teclas[i], "strDigito", digitos[i]);
                Inspector(teclas[i], "indexDigito", i);
            }
            return g;
        });
        Entrar(fade);

        void Pulsar(params int[] ts)
        {
            foreach (int i in ts)
            {
                ExecuteEvents.Puntero(teclas[i].gameObject, EventTriggerType.PointerClick, new PointerEventData());
                Correr(0.3f);
            }
        }
        Pulsar(1, 3, 0);   // 2 7 1
        // After 2 7 1, the third position shows key "1".
        Assert.True(g.rendDigito3[0].enabled);
        // Key 2 goes in along its own forward, then comes back.
        Assert.InRange(teclas[1].transform.localPosition.z, 0.05f, 0.125f);
        // Two seconds later the wrong entry is cleared: the screen is off, key 2 is back at z 0,
        // and the door and the flag are unchanged.
        Correr(2);
        Assert.False(g.rendDigito3[0].enabled);
        Assert.Equal(0f, teclas[1].transform.localPosition.z);
        Assert.Equal(0, puerta.estadoPuerta);
        Assert.Equal(0, CP.datosMapas[47, 2, 0]);
        Pulsar(1, 3, 2);   // 2 7 4
        // The right code opens the door and writes both its door slot and the puzzle flag.
        Assert.Equal(1, puerta.estadoPuerta);
        Assert.Equal(1, CP.datosMapas[47, 0, 0]);
        Assert.Equal(1, CP.datosMapas[47, 2, 0]);
        Correr(5);
        // Five seconds let the right leaf slide to 0.99 on local x.
        Assert.Equal(0.99f, derecha.localPosition.x, 3);
        Recargar();
        Assert.Equal(1, puerta.estadoPuerta);
    }

    // Job 29
    [Fact]
    public void LasSeisFichasDeReliquiasEnSuSitioAbrenLaReja()
    {
        GirarFicha[] f = null;
        FadePuzzles fade = null;
        Preparar(27, m =>
        {
            GameObject go = Pieza<BoxCollider>("PuzzleReliquias");
            var g = go.AddComponent<PuzzleReliquias>();
            // The canvas starts hidden, and the puzzle shows it itself.
            g.canvasPuzzle = Lienzo(go.transform, false, out fade);
            g.eventsCamPos = Escenas.Objeto("CamPos", go.transform).transform;
            g.eventsCamLookDir = Escenas.Objeto("CamMira", go.transform).transform;
            Inspector(g, "audiosPuzzle", Clips(3));
            Inspector(g, "subtituloPuzzle", "Six relics.");
            // The gate's cinematic shares the puzzle's trigger.
            g.cinematicaReja = go.AddComponent<CinematicaGpasilloReja>();
            g.cinematicaReja.gce = m.GetComponent<GestorCargaEscenas>();
            // Tiles face the camera (turned 180° on y); one step up puts each in place.
            f = new GirarFicha[6];
            for (int i = 0; i < 6; i++)
            {
                GameObject k = Escenas.Objeto("Ficha" + i, go.transform);
                k.transform.localRotation = Quaternion.Euler(0, 180, 0);
                k.AddComponent<EventTrigger>();
                f[i] = k.AddComponent<GirarFicha>();
                // All six tiles share the same target, so one identical upward drag per tile in
                // the loop below solves the board.
                f[i].indexPosicionCorrecta = new[] { 1, -5 };
                f[i].anguloCorrectoFinal = 60;
            }
            return g;
        });
        Entrar(fade);
        Assert.Equal("Six relics.", Bocadillo());

        void Girar(GirarFicha ficha, float dy)
        {
            // This is a vertical drag from y 100 by dy, so a positive dy is a step up and a
            // negative one a step down.
            ExecuteEvents.Puntero(ficha.gameObject, EventTriggerType.BeginDrag, new PointerEventData { position = new Vector2(0, 100) });
            ExecuteEvents.Puntero(ficha.gameObject, EventTriggerType.Drag, new PointerEventData { position = new Vector2(0, 100 + dy) });
            ExecuteEvents.Puntero(ficha.gameObject, EventTriggerType.EndDrag, new PointerEventData { position = new Vector2(0, 100 + dy) });
            Correr(1.5f);
        }
        // Tile 0 first goes a step the wrong way, so it takes two steps back up.
        Girar(f[0], -40);
        // One step the wrong way reads 60 on z, while a tile in place reads 300.
        Assert.Equal(60f, f[0].transform.eulerAngles.z, 2);
        Girar(f[0], 40);
        foreach (GirarFicha ficha in f)
        {
            // Here f[0] gets its third drag, going down, back, then up into place.
            Girar(ficha, 40);
        }
        Assert.Equal(300f, f[5].transform.eulerAngles.z, 2);
        Assert.Equal(1, CP.datosMapas[27, 2, 0]);
        // Solving writes the puzzle flag and also event slot 0 (kind 3) of the map.
        Assert.Equal(1, CP.datosMapas[27, 3, 0]);
        Correr(2);
        // The gate cinematic, scene 35, is loaded on top of the map.
        Assert.Contains("cargada 35 GranPasilloSecuenciaReja (encima)", Anfitrion.registro);
        Recargar();
        // Tile 0 comes back at its solved angle after the reload.
        Assert.Equal(300f, f[0].transform.eulerAngles.z, 2);
    }

    // Job 34
    [Fact]
    public void ElCofreSeAbreConSuCombinacionYDaSuObjeto()
    {
        PCofre[] d = null;
        FadePuzzles fade = null;
        GestorPuzleCofre g = null;
        Preparar(30, m =>
        {
            GameObject go = Pieza<BoxCollider>("Cofre");
            g = go.AddComponent<GestorPuzleCofre>();
            g.objetoCamara = Hijo<Camera>("CamaraCofre", go.transform).gameObject;
            Canvas c = Lienzo(go.transform, true, out fade);
            g.fadePuzzle = fade;
            g.botonSalir = Boton(c.transform, g.salirPuzzle);
            g.itemCofre = Item(go.transform, 9, false);
            Inspector(g, "subtitulosPuzzle", new[] { "The chest is open." });
            Inspector(g, "audiosPuzzle", Clips(2));
            // Each dial value counts quarter turns: 1 is 90°, 2 is 180° and 3 is 270°.
            g.combinacion = new[] { 0, 1, 3 };
            d = new PCofre[3];
            for (int i = 0; i < 3; i++)
            {
                d[i] = Hijo<PCofre>("Cerradura" + i, go.transform);
                d[i].gpc = g;
            }
            g.cerraduras = d;
            return g;
        });
        Entrar(fade);

        // The dials come to 2, 3 and 1: locked.
        d[0].girarCerradura(2); d[1].girarCerraduraIzquierda(1); d[2].girarCerradura(1);
        Correr(4);
        // With the dials at 2, 3 and 1, the flag stays 0.
        Assert.Equal(0, CP.datosMapas[30, 2, 0]);
        // Half turns right from 180, 270 and 90 bring them to 0, 1 and 3.
        d[0].girarCerradura(2); d[1].girarCerradura(2); d[2].girarCerradura(2);
        // Adding two steps to each dial: 2 + 2 = 4 wraps to 0, 3 + 2 = 5 wraps to 1, and 1 + 2 =
        // 3. This matches combinacion {0, 1, 3}.
        Correr(4);
        Assert.Equal(1, CP.datosMapas[30, 2, 0]);
        Correr(2);
        Recibido(9);
        Correr(1);
        Assert.Equal("The chest is open.", Bocadillo());
        // Once the reward and subtitle have been given, the chest camera is off.
        Assert.False(g.objetoCamara.activeSelf);
        Recargar();
    }
}
