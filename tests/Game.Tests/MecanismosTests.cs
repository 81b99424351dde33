using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;
using Xunit;

// Jobs 23, 30, 31, 32, 33, 35, 36 and 37: puzzles, mechanisms, elevators and generators.
public class MecanismosTests : PruebaJuego
{
    GameObject jugador;
    GestorEscena ge;

    static ControlPersistencia CP => ControlPersistencia.controlPersistencia;

    /// <summary>
    /// The player as scene 0 holds it, its saved slots holding the items of ids inventario, then
    /// map id loaded as the game loads it: its GestorEscena, one door (posicionPuertas[0]) and the
    /// pieces the test adds, rebuilt on every load of a map.
    /// </summary>
    void Mapa(int id, Action<int, GestorEscena> piezas, params int[] inventario)
    {
        NuevoControl();
        inventario.CopyTo(CP.idInventario, 0);
        jugador = Escenas.ConstruirJugador();
        Anfitrion.constructorEscenas = i =>
        {
            if (!Escenas.EsMapa(i)) return;
            ge = Escenas.ConstruirMapa(i).GetComponent<GestorEscena>();
            Puertas puerta = Zona("Puerta0", "Puerta", new Vector3(0, 0, -6)).AddComponent<Puertas>();
            puerta.posicion = puerta.transform;
            ge.posicionPuertas = new[] { puerta };
            piezas(i, ge);
        };
        Ir(id);
    }

    /// <summary>Loads a map (again) and runs its 2 s fade-in.</summary>
    static void Ir(int id)
    {
        SceneManager.LoadScene(id);
        Anfitrion.Segundos(2);
    }

    /// <summary>A scene object with a trigger box, a tag and an AudioSource.</summary>
    static GameObject Zona(string nombre, string tag, Vector3 pos, Transform padre = null)
    {
        GameObject go = Escenas.Objeto(nombre, padre, pos);
        go.tag = tag;
        go.AddComponent<BoxCollider>().isTrigger = true;
        go.AddComponent<AudioSource>().playOnAwake = false;
        return go;
    }

    static AudioClip[] Clips(int n) => Enumerable.Range(0, n).Select(i => Escenas.Clip("Clip" + i)).ToArray();

    /// <summary>The player walks into a trigger: both sides get OnTriggerEnter, as physics sends it.</summary>
    void Entrar(GameObject zona)
    {
        Anfitrion.Mensaje(zona, "OnTriggerEnter", jugador.GetComponent<CapsuleCollider>());
        Anfitrion.Mensaje(jugador, "OnTriggerEnter", zona.GetComponent<Collider>());
    }

    void Salir(GameObject zona)
    {
        Anfitrion.Mensaje(zona, "OnTriggerExit", jugador.GetComponent<CapsuleCollider>());
        Anfitrion.Mensaje(jugador, "OnTriggerExit", zona.GetComponent<Collider>());
    }

    /// <summary>Inspector values, public or [SerializeField] private: name, value, name, value…</summary>
    static T Campos<T>(T o, params object[] nv)
    {
        for (int i = 0; i < nv.Length; i += 2) Inspector(o, (string)nv[i], nv[i + 1]);
        return o;
    }





    // ---------------------------------------------------------------- Job 23: kitchen gas valves

    GestorPuzzleCocina Cocina(GestorEscena g, out LlavesPuzzlecocina[] llaves)
    {
        GameObject p = Zona("PuzzleCocina", "Puzzle", new Vector3(0, 0, 8));
        GestorPuzzleCocina gp = p.AddComponent<GestorPuzzleCocina>();
        gp.ge = g;
        gp.audiosPuzzle = Clips(1);
        GameObject cam = Escenas.Objeto("CamaraCocina", p.transform);
        cam.AddComponent<Camera>().enabled = false;
        AccionesCamaraCocina ac = p.AddComponent<AccionesCamaraCocina>();
        ac.camara = cam;
        ac.audioSource = Escenas.Objeto("Gas", p.transform).AddComponent<AudioSource>();
        ac.thisAudioSource = Escenas.Objeto("Peligro", p.transform).AddComponent<AudioSource>();
        ac.posicionesCamara = Enumerable.Range(0, 5).Select(i => Escenas.Objeto("Ancla" + i, p.transform).transform).ToArray();
        ac.audiosPuzzle = Clips(6);
        gp.accionesCamara = ac;
        llaves = new LlavesPuzzlecocina[3];
        for (int i = 0; i < 3; i++)
        {
            GameObject l = Zona("Llave" + (i + 1), "Mecanismo", new Vector3(i, 0, 9));
            l.GetComponent<BoxCollider>().enabled = false;
            l.AddComponent<Animator>();
            llaves[i] = l.AddComponent<LlavesPuzzlecocina>();
            llaves[i].indiceLlve = i + 1;
        }
        gp.llaves = llaves;
        g.puzzlesMapa = new GestorPuzzles[] { gp };
        return gp;
    }

    [Fact]
    public void LasLlavesDejanAmbosRelojesEn3AntesDeTiempoYLaCocinaQuedaResuelta()
    {
        LlavesPuzzlecocina[] llaves = null;
        GestorPuzzleCocina gp = null;
        Mapa(20, (i, g) => gp = Cocina(g, out llaves));
        Entrar(gp.gameObject);
        Interaccion();
        Salir(gp.gameObject);
        Anfitrion.Segundos(5.5f);
        Assert.Equal(0, ge.posicionPuertas[0].estadoPuerta);

        // Right 4, left 1: lever 3 → 3,2; 3 → 2,3; 2 → 4,2; 3 → 3,3.
        foreach (int l in new[] { 3, 3, 2, 3 })
        {
            Entrar(llaves[l - 1].gameObject);
            Interaccion();
            Anfitrion.Segundos(1.7f);
            Salir(llaves[l - 1].gameObject);
        }
        Assert.Equal(1, CP.datosMapas[20, 2, 0]);
        Assert.Equal(1, ge.posicionPuertas[0].estadoPuerta);
        Anfitrion.Segundos(60);
        Assert.Equal(100, CP.vidaPersonaje);
    }

    [Fact]
    public void SiElTiempoDeLaCocinaSeAcabaElGasMata()
    {
        GestorPuzzleCocina gp = null;
        Mapa(20, (i, g) => gp = Cocina(g, out _));
        Entrar(gp.gameObject);
        Interaccion();
        Anfitrion.Segundos(61);
        Assert.Equal("0.0", GameObject.Find("PanelIndicadores/Cronometro").GetComponent<Text>().text);
        Assert.Equal(0, CP.vidaPersonaje);
        Anfitrion.Segundos(10);
        Assert.Contains(Anfitrion.registro, r => r.StartsWith("cargada 0 "));
    }

    // ---------------------------------------------------------------- Job 30: statue circle

    /// <summary>Five spots holding five statues, a free turning point east of spot 0 and the side zone facing it.</summary>
    static Transform[] Estatuas(GestorEscena g, out GameObject direccion)
    {
        ManagerPuzzleEstatuas m = Escenas.Objeto("PuzzleEstatuas", null).AddComponent<ManagerPuzzleEstatuas>();
        m.gameObject.AddComponent<AudioSource>();
        Campos(m, "audiosPuzzle", Clips(4));
        Transform centro = Escenas.Objeto("Centro", null, new Vector3(-5, 0, 26)).transform;
        m.puntoCentral = centro;
        m.estatuaSecreta = Escenas.Objeto("EstatuaSecreta", null).transform;
        m.eventsCamPos = new[] { centro, centro };
        m.posiciones = new ManagerPuntoEstatua[5];
        m.estatuas = new Transform[5];
        for (int i = 0; i < 5; i++)
        {
            m.posiciones[i] = Zona("Punto" + i, "Untagged", new Vector3(0, 0, 20 + 3 * i)).AddComponent<ManagerPuntoEstatua>();
            m.posiciones[i].estatuaCorrecta = "Estatua" + i;
            m.posiciones[i].puntoCentral = centro;
            m.estatuas[i] = Zona("Estatua" + i, "EstatuaPuzzle", new Vector3(-10, 0, i)).transform;
        }
        GameObject giro = Zona("PuntoGiro", "Untagged", new Vector3(2, 0, 20));
        giro.AddComponent<ManagerPuntoEstatua>().puntoCentral = centro;
        direccion = Zona("Direccion", "Untagged", new Vector3(-1, 0, 0), m.posiciones[0].transform);
        direccion.AddComponent<DireccionMovEstatua>().targetPos = giro.transform;
        g.puzzlesMapa = new GestorPuzzles[] { m };
        return m.estatuas;
    }

    [Fact]
    public void LaEstatuaNoGiraHastaQueSuMecanismoEsteActivo()
    {
        Transform[] estatuas = null;
        GameObject direccion = null;
        Mapa(30, (i, g) => estatuas = Estatuas(g, out direccion));
        Entrar(direccion);
        Interaccion();
        Anfitrion.Segundos(4);
        Assert.Equal("Something must activate this mechanism.", Bocadillo());
        Assert.True(Mathf.Abs(Mathf.DeltaAngle(estatuas[1].eulerAngles.y, 0)) < 1);

        // The mill's mechanism saved as done (map 22, event 0): on the next load the statue turns
        // to face the free point.
        CP.datosMapas[22, 3, 0] = 1;
        Ir(30);
        // Statue 0 pushed through spot 0, which holds statue 1: the spot still holds statue 1.
        foreach (string m in new[] { "OnTriggerEnter", "OnTriggerExit" })
            Anfitrion.Mensaje(GameObject.Find("Punto0"), m, estatuas[0].GetComponent<Collider>());
        Entrar(direccion);
        Interaccion();
        Anfitrion.Segundos(4);
        Assert.Equal(90, estatuas[1].eulerAngles.y, 0.5f);
    }

    [Fact]
    public void ConCadaEstatuaEnSuPuntoLaSecretaGiraYElPuzzleQuedaGuardado()
    {
        Transform[] estatuas = null;
        GameObject direccion = null;
        Mapa(30, (i, g) => estatuas = Estatuas(g, out direccion));
        Entrar(direccion);
        // Each spot's statue leaves it and the right one comes in; the statue the player faces
        // (number 1) is the one slid onto each spot.
        for (int i = 0; i < 5; i++)
        {
            ManagerPuntoEstatua punto = GameObject.Find("Punto" + i).GetComponent<ManagerPuntoEstatua>();
            Anfitrion.Mensaje(punto.gameObject, "OnTriggerExit", punto.estatuaActualPunto.GetComponent<Collider>());
            Anfitrion.Mensaje(punto.gameObject, "OnTriggerEnter", estatuas[i].GetComponent<Collider>());
            Anfitrion.Segundos(5);
        }
        Anfitrion.Segundos(25);
        Assert.Equal(1, CP.datosMapas[30, 2, 0]);
        Assert.Equal(180, GameObject.Find("EstatuaSecreta").transform.eulerAngles.z, 1f);
        Assert.False(jugador.GetComponent<movAnimRbdy>().restringirMov);
    }

    // ---------------------------------------------------------------- Job 31: fountains and bridge

    [Fact]
    public void ConLasDosFuentesEnSuSitioLaValvulaTiendeElPuente()
    {
        Transform puente = null;
        Mapa(31, (i, g) =>
        {
            GameObject v = Zona("Valvula", "Puzzle", new Vector3(5, 0, 10));
            PuzzleFuentes pf = v.AddComponent<PuzzleFuentes>();
            pf.eventsCamPos = pf.eventsCamLookDir = v.transform;
            puente = Escenas.Objeto("Puente", null, new Vector3(-3.3f, 0, 15)).transform;
            Campos(pf, "audiosPuzzle", Clips(4), "puente", puente, "valvula", Escenas.Objeto("Rueda", v.transform).transform,
                "colPuente", puente.gameObject.AddComponent<BoxCollider>(), "asPuente", puente.gameObject.AddComponent<AudioSource>(),
                "particulasAgua", new[] { v.AddComponent<ParticleSystem>(), puente.gameObject.AddComponent<ParticleSystem>() });
            for (int k = 0; k < 2; k++)
            {
                GameObject f = Escenas.Objeto("Fuente" + k, null, new Vector3(10 + 3 * k, 0, 10));
                f.AddComponent<BoxCollider>().enabled = false;
                Zona("EmpujarCemento", "Empujable", new Vector3(0, 0, -1), f.transform);
                Zona("DetectorPosicion", "Untagged", Vector3.zero, f.transform);
                Campos(Zona("Detector" + k, "Untagged", new Vector3(10 + 3 * k, 0, 14)).AddComponent<DetectoresColision>(), "directorPuzzle", pf);
            }
            g.puzzlesMapa = new GestorPuzzles[] { pf };
        });
        GameObject valvula = GameObject.Find("Valvula");
        for (int k = 0; k < 2; k++)
        {
            // Pushed from its side until its DetectorPosicion reaches the detector.
            Entrar(GameObject.Find("Fuente" + k + "/EmpujarCemento"));
            Interaccion();
            Anfitrion.Segundos(0.5f);
            Anfitrion.Mensaje(GameObject.Find("Detector" + k), "OnTriggerEnter", GameObject.Find("Fuente" + k + "/DetectorPosicion").GetComponent<Collider>());
            Anfitrion.Segundos(2);
            Assert.False(jugador.GetComponent<Empujar>().empujando);
            Entrar(valvula);
            Interaccion();
            Anfitrion.Segundos(14);
            Salir(valvula);
            Assert.Equal(k, CP.datosMapas[31, 2, 0]);
        }
        Assert.Equal(-0.3f, puente.localPosition.x, 0.1f);
        Assert.Equal(13, GameObject.Find("Fuente1").transform.position.x, 0.1f);
    }

    // ---------------------------------------------------------------- Job 32: lion-insignia gates

    [Fact]
    public void LaUltimaInsigniaSubeLasRejasAbreLaPuertaYGuarda()
    {
        MecanismoRanuraRejas[] ranuras = new MecanismoRanuraRejas[7];
        Mapa(29, (i, g) =>
        {
            GestorPuzzleRejas gp = Escenas.Objeto("PuzzleRejas", null).AddComponent<GestorPuzzleRejas>();
            gp.eventsCamPos = gp.reja3 = gp.transform;
            gp.puerta = g.posicionPuertas[0];
            for (int r = 0; r < 7; r++)
            {
                GameObject z = Zona("Ranura" + r, "Untagged", new Vector3(2 * r, 0, 12));
                MecanismoRanuraRejas m = ranuras[r] = z.AddComponent<MecanismoRanuraRejas>();
                m.managerPuzzle = gp;
                m.boxCol = z.GetComponent<BoxCollider>();
                m.insignia = Escenas.Objeto("Insignia", z.transform).AddComponent<MeshRenderer>();
                m.insignia.enabled = false;
                // Gates lie turned 90° on x (a modelling tool's axes): Translate(up) rises.
                m.controlReja = Escenas.Objeto("Reja" + r, null, new Vector3(2 * r, 4.5f, 13)).transform;
                m.controlReja.rotation = Quaternion.Euler(90, 0, 0);
                Campos(m, "audiosPuzzle", Clips(3), "audioSource", z.GetComponent<AudioSource>(), "ranuraFinal", r == 6);
            }
            gp.controlRejas = ranuras;
            g.puzzlesMapa = new GestorPuzzles[] { gp };
        }, 13, 13);
        Puertas puerta = ge.posicionPuertas[0];
        Assert.Equal(1, puerta.estadoPuerta);

        Entrar(ranuras[0].gameObject);
        Usar(0);
        Anfitrion.Segundos(3);
        Salir(ranuras[0].gameObject);
        Assert.Equal(8.2f, ranuras[0].controlReja.localPosition.y, 0.01f);
        Assert.Equal(0, puerta.estadoPuerta);
        Assert.Null(Slot(0).objeto);

        Entrar(ranuras[6].gameObject);
        Usar(1);
        Anfitrion.Segundos(5);
        Assert.Equal(1, puerta.estadoPuerta);
        Assert.Equal(1, CP.datosMapas[29, 2, 0]);
        Assert.Equal(8.2f, ranuras[4].controlReja.localPosition.y, 0.01f);
    }

    // ---------------------------------------------------------------- Job 33: pendulums

    [Fact]
    public void LaPalancaAbreLaRejaYLasCuchillasOscilanYQuitan110()
    {
        Transform pendulo = null;
        Mapa(39, (i, g) =>
        {
            GestorPendulos gp = Escenas.Objeto("GestorPendulos", null).AddComponent<GestorPendulos>();
            GameObject z = Zona("PalancaPendulos", "Puzzle", new Vector3(0, 0, 10));
            EventoPalancaPendulos ev = z.AddComponent<EventoPalancaPendulos>();
            ev.manager = gp;
            ev.palanca = ev.eventsCamPos = Escenas.Objeto("Palanca", z.transform).transform;
            ev.palanca.localRotation = Quaternion.Euler(0, 90, 0);
            ev.reja = Escenas.Objeto("Reja", null, new Vector3(0, 2.5f, 14)).transform;
            ev.reja.rotation = Quaternion.Euler(90, 0, 0);
            Campos(ev, "audioSource", z.GetComponent<AudioSource>(), "sonidosVarios", Clips(2));
            pendulo = Escenas.Objeto("Pendulo", null, new Vector3(0, 6, 18)).transform;
            GameObject cuchilla = Zona("Cuchilla", "Untagged", new Vector3(0, -4, 0), pendulo);
            cuchilla.GetComponent<BoxCollider>().enabled = false;
            cuchilla.transform.localRotation = Quaternion.Euler(20, 90, 0);
            cuchilla.AddComponent<DamagePendulum>();
            pendulo.gameObject.AddComponent<OscilacionPendulo>().manager = gp;
            g.puzzlesMapa = new GestorPuzzles[] { ev };
        });
        Quaternion reposo = pendulo.rotation;
        Entrar(GameObject.Find("PalancaPendulos"));
        Interaccion();
        Anfitrion.Segundos(6);
        Assert.Equal(1, CP.datosMapas[39, 2, 0]);
        Assert.Equal(5.5f, GameObject.Find("Reja").transform.localPosition.y, 0.01f);
        Assert.NotEqual(reposo, pendulo.rotation);
        // The lever tilts to -40 and the blade straightens on x, both keeping their turn in y; the
        // same once the solved map is loaded again.
        void Giros()
        {
            Vector3 p = GameObject.Find("PalancaPendulos/Palanca").transform.localEulerAngles;
            Vector3 h = GameObject.Find("Pendulo/Cuchilla").transform.localEulerAngles;
            Assert.Equal(320, p.x, 0.1f);
            Assert.Equal(90, p.y, 0.1f);
            Assert.Equal(0, Mathf.DeltaAngle(h.x, 0), 0.1f);
            Assert.Equal(90, h.y, 0.1f);
        }
        Giros();
        Ir(39);
        Giros();

        GameObject hoja = GameObject.Find("Pendulo/Cuchilla");
        Assert.True(hoja.GetComponent<BoxCollider>().enabled);
        Anfitrion.Mensaje(hoja, "OnTriggerEnter", jugador.GetComponent<CapsuleCollider>());
        Assert.Equal(-10, CP.vidaPersonaje);
        Assert.True(jugador.GetComponent<movAnimRbdy>().muerto);
    }

    // ---------------------------------------------------------------- Job 35: key items in their places

    /// <summary>
    /// The event a map's key item is placed in (slot 0). Lever, gate, book and passage move on
    /// their own axes, so they are turned as the scene holds them.
    /// </summary>
    static void Lugar(int mapa, GestorEscena g)
    {
        GameObject z = Zona("Evento", "Untagged", new Vector3(0, 0, 10));
        z.AddComponent<sonidos>().listaSonidos = new AudioClip[0];
        Transform[] h = Enumerable.Range(0, 4).Select(k => Escenas.Objeto("H" + k, z.transform).transform).ToArray();
        Transform movil = Escenas.Objeto("Movil", null, new Vector3(0, 8, 12)).transform;
        GestorEventos ev;
        switch (mapa)
        {
            case 3:
                RejaSegundoPiso r = z.AddComponent<RejaSegundoPiso>();
                h[1].rotation = Quaternion.Euler(-120, 180, 0);
                movil.rotation = Quaternion.Euler(-90, 0, 0);
                r.reja = movil;
                Campos(r, "audiosEvento", Clips(2));
                ev = r;
                break;
            case 16:
                ev = z.AddComponent<EventoCuadroDaga>();
                ((EventoCuadroDaga)ev).puerta3 = g.posicionPuertas[0].transform;
                break;
            case 25:
                h[0].rotation = Quaternion.Euler(0, 0, -90);
                movil.rotation = Quaternion.Euler(-90, 0, 0);
                ResaltarInteractuable ri = z.AddComponent<ResaltarInteractuable>();
                ri.selectedObject = h[0].gameObject.AddComponent<MeshRenderer>();
                ri.selectedMaterial = new[] { new Material((Shader)null), new Material((Shader)null) };
                ev = z.AddComponent<EventoLibroBiblioteca>();
                ((EventoLibroBiblioteca)ev).puerta = movil;
                break;
            case 33:
                EventoPuzzleReliquias e = z.AddComponent<EventoPuzzleReliquias>();
                e.emblema = h[0].gameObject;
                e.PuzzleTag = Zona("Tablero", "ObjetoExtra", new Vector3(0, 0, 10));
                e.PuzzleTag.AddComponent<ObjetosExtra>();
                e.eventCamPostion1 = h[1];
                e.eventCamPostion2 = h[2];
                ev = e;
                break;
            default:
                ev = z.AddComponent<EventoEstatuillaGSalon>();
                Campos(ev, "estatuillaModelo", h[0], "Ascensor", h[1], "colliderEventoAscensor", h[2].gameObject.AddComponent<BoxCollider>(), "eventCamPostion1", h[3]);
                break;
        }
        g.eventosMapa = new[] { ev };
    }

    [Fact]
    public void CadaObjetoClaveSeColocaSoloEnSuMapa()
    {
        int[] mapas = { 3, 16, 25, 33, 47 };
        Mapa(3, Lugar, 8, 9, 10, 11, 12);
        for (int k = 0; k < 5; k++)
        {
            if (k > 0) Ir(mapas[k]);
            Entrar(GameObject.Find("Evento"));
            if (GameObject.Find("Tablero")) Entrar(GameObject.Find("Tablero"));
            if (k < 4)
            {
                Usar(k + 1);
                Assert.NotNull(Slot(k + 1).objeto);
            }
            Usar(k);
            Anfitrion.Segundos(7);
            Assert.Equal(1, CP.datosMapas[mapas[k], 3, 0]);
            Assert.Null(Slot(k).objeto);
            // The board the emblem opens loads as the puzzle again.
            if (mapas[k] == 33) { Ir(33); Assert.Equal("Puzzle", GameObject.Find("Tablero").tag); }
        }
    }

    // ---------------------------------------------------------------- Jobs 36 and 37: lab lifts and generators

    /// <summary>A lift cabin at height y, its forward turned up (it travels on Translate(forward)), the button trigger inside.</summary>
    static T Cabina<T>(string nombre, float y, params object[] campos) where T : Mecanismo
    {
        Transform c = Escenas.Objeto(nombre, null, new Vector3(0, y, 0)).transform;
        c.rotation = Quaternion.Euler(-90, 0, 0);
        T m = Campos(Zona("Boton", "Mecanismo", Vector3.zero, c).AddComponent<T>(), "sonidosAscensor", Clips(3));
        return Campos(m, campos);
    }

    static Plataformas Plataforma(string nombre) =>
        Campos(Zona(nombre, "Untagged", new Vector3(-3, 0, 0)).AddComponent<Plataformas>(), "stopPlatform", new BoxCollider(), "sonidosAscensor", Clips(3));

    static T Generador<T>(int n) where T : Mecanismo
    {
        T g = Zona("Generador" + n, "Mecanismo", new Vector3(n, 0, -3)).AddComponent<T>();
        return Campos(g, "eventsCamPos", g.transform);
    }

    static void Laboratorio(int mapa, GestorEscena ge)
    {
        if (mapa != 50) return;
        BoxCollider[] Cols() => new[] { new GameObject("C").AddComponent<BoxCollider>(), new GameObject("C").AddComponent<BoxCollider>() };
        var a1 = Cabina<AccionesAscensor1y2>("Ascensor1", 0, "abajo", true, "posicionArriba", 3f, "collidersAbajo", Cols(), "collidersArriba", Cols());
        var a2 = Cabina<AccionesAscensor1y2>("Ascensor2", 3, "posicionArriba", 3f, "collidersAbajo", Cols(), "collidersArriba", Cols());
        a1.ascensorParalelo = a2;
        a2.ascensorParalelo = a1;
        var a3 = Cabina<Ascensor3>("Ascensor3", 3, "posMedio", 3f, "posSuperior", 6f, "colliderStop", new GameObject("C").AddComponent<BoxCollider>());
        Puertas salida = Zona("PuertaAscensor", "Untagged", Vector3.zero).AddComponent<Puertas>();
        salida.escenaSiguiente = 51;
        var ap = Cabina<AscensorPrincipal>("AscensorPrincipal", 0, "posicionArriba", 4f, "colAscensor", new GameObject("C").AddComponent<BoxCollider>(), "puertaAscensor", salida);
        var g1 = Generador<Generador1>(1);
        g1.plataforma = Plataforma("Plataforma1");
        g1.ascensor = a1;
        var g2 = Generador<Generador2>(2);
        g2.ascensor2 = a2;
        g2.ascensor3 = a3;
        var g3 = Generador<Generador3>(3);
        g3.plataforma2 = Plataforma("Plataforma2");
        g3.ascensor3 = a3;
        Generador<Generador4>(4).ascensor3 = a3;
        var g5 = Generador<Generador5>(5);
        g5.ascensorPrincipal = ap.transform.parent;
        BoxCollider jefe = Zona("EventoBatallaBoss", "Untagged", new Vector3(0, 0, 30)).GetComponent<BoxCollider>();
        jefe.enabled = false;
        Campos(g5, "eventoBatallaBoss", jefe, "colGenerador", g5.GetComponent<BoxCollider>());
    }

    void Pulsar(string ruta, float segundos)
    {
        Entrar(GameObject.Find(ruta));
        Interaccion();
        Anfitrion.Segundos(segundos);
    }

    static float Y(string nombre) => GameObject.Find(nombre).transform.localPosition.y;
    static float X(string nombre) => GameObject.Find(nombre).transform.localPosition.x;

    [Fact]
    public void LosAscensoresLlevanAlJugadorAlPulsarlos()
    {
        Mapa(50, Laboratorio);
        Pulsar("Ascensor1/Boton", 4);
        Assert.Equal(3, Y("Ascensor1"), 0.01f);
        Assert.Equal(0, Y("Ascensor2"), 0.01f);
        Pulsar("Ascensor3/Boton", 4);
        Assert.Equal(0, Y("Ascensor3"), 0.01f);
        Pulsar("AscensorPrincipal/Boton", 4);
        Assert.Contains("cargada 51 Escena51", Anfitrion.registro);
    }

    [Fact]
    public void LosGeneradoresMuevenLoSuyoDesbloqueanElNivelSuperiorYArmanAlJefe()
    {
        Mapa(50, Laboratorio);
        Pulsar("Generador1", 8);
        Assert.Equal(0, X("Plataforma1"), 0.01f);
        Assert.Equal(3, Y("Ascensor1"), 0.01f);
        Pulsar("Generador2", 8);
        Assert.Equal(0, Y("Ascensor2"), 0.01f);
        Assert.Equal(0, Y("Ascensor3"), 0.01f);
        Pulsar("Generador4", 5);
        Assert.Equal(3, Y("Ascensor3"), 0.01f);
        Pulsar("Ascensor3/Boton", 5);
        Assert.Equal(6, Y("Ascensor3"), 0.01f);
        Pulsar("Generador3", 8);
        Assert.Equal(0, X("Plataforma2"), 0.01f);
        Assert.Equal(3, Y("Ascensor3"), 0.01f);
        Pulsar("Generador5", 4);
        Assert.True(GameObject.Find("EventoBatallaBoss").GetComponent<BoxCollider>().enabled);
        Assert.False(GameObject.Find("Generador5").GetComponent<BoxCollider>().enabled);
    }
}
