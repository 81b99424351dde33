/*
 * Drives story events end to end in a scripted host. Empezar installs a scene builder that adds
 * per-map pieces: the library at 25, the final room at 58, the credits button at 62, a
 * CinematicaScrip in each cinematic scene, plus each test's piezas. It then creates the save
 * control, builds the player and loads a map. Tests trigger events by messaging both sides of a
 * trigger, pressing interaction or firing arrows. They then advance time and check the host's log
 * of loaded and unloaded scenes, the movement lock, the interface and the event cells in
 * datosMapas. Recargar reloads the map to see which events come back disabled.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.EventSystems;
using UnityEngine.Playables;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;
using Xunit;
using Object = UnityEngine.Object;

// Jobs 42 to 46: story events, endings and small components.
public class HistoriaTests : PruebaJuego
{
    /// <summary>
    /// Set by the builder that Empezar hands to Anfitrion.Construir, so it is null until Empezar
    /// runs; every player helper below reads it.
    /// </summary>
    GameObject jugador;
    /// <summary>What a scene index holds beyond the bare map (the map's GestorEscena, or null).</summary>
    Action<int, GestorEscena> piezas = (i, ge) => { };

    /// <summary>
    /// Read on each access, so after the return to the title it yields the new control rather than
    /// the destroyed one.
    /// </summary>
    static ControlPersistencia CP => ControlPersistencia.controlPersistencia;
    movAnimRbdy Mov => jugador.GetComponent<movAnimRbdy>();
    Canvas Interfaz => jugador.GetComponent<BtnInteraccionAcciones>().allCanvas;
    static ControlFades Fades => GameObject.Find("Interfaz/CanvasCargandoSiguienteEscena").GetComponent<ControlFades>();

    /// <summary>
    /// The title's objects (save data, player), then the map loads as from the title. Maps are the
    /// host's bare maps plus piezas; each cinematic scene holds its CinematicaScrip.
    /// </summary>
    void Empezar(int mapa, Action<ControlPersistencia> datos = null)
    {
        // The builder runs for each scene index the host builds, so the pieces appear as their
        // scene does.
        Anfitrion.constructorEscenas = i =>
        {
            GameObject m = Escenas.ConstruirMapa(i);
            // Indexes 1 to 61 with no bare map are cinematic scenes. Scenes 0 and 62 get their own
            // contents below.
            if (m == null && i > 0 && i < 62) new GameObject("Cinematica").AddComponent<CinematicaScrip>();
            if (i == 0) Escenas.ConstruirEscena0();
            // Biblioteca and SalaFinal dereference m, so maps 25 and 58 must exist among the
            // host's bare maps.
            if (i == 25) Biblioteca(m.GetComponent<GestorEscena>());
            if (i == 58) SalaFinal(m.GetComponent<GestorEscena>());
            if (i == 62) Boton(Obj("Creditos").AddComponent<GestorCargaEscenas>().gameObject.AddComponent<EndGameReturnMenu>());
            // m?. passes null for scenes without a map, so a piece that uses ge must first check
            // its index, as the tests' lambdas do.
            piezas(i, m?.GetComponent<GestorEscena>());
        };
        // The control exists before the player and the map, so datos can edit the saved cells the
        // map sees when it loads.
        ControlPersistencia cp = NuevoControl();
        datos?.Invoke(cp);
        Anfitrion.Construir(() => jugador = Escenas.ConstruirJugador());
        // Loads by index after the title's objects exist, as a start from the title does; two
        // seconds pass before the test acts.
        SceneManager.LoadScene(mapa);
        Anfitrion.Segundos(2);
    }

    /// <summary>The map loads again from its start point, as the title's continue does.</summary>
    static void Recargar()
    {
        Object.FindObjectOfType<GestorCargaEscenas>().cargarEscenaInicial();
        // Two frames pass before the test looks up the reloaded events.
        Anfitrion.Fotogramas(2);
    }

    /// <summary>The player walks into a trigger: both sides get OnTriggerEnter.</summary>
    void Entrar(Component c)
    {
        // The event gets the player's capsule and the player gets the event's collider, so both
        // sides react as to a physics contact.
        Anfitrion.Mensaje(c.gameObject, "OnTriggerEnter", jugador.GetComponent<CapsuleCollider>());
        Anfitrion.Mensaje(jugador, "OnTriggerEnter", c.GetComponent<Collider>());
    }

    /// <summary>An event on its own trigger object, in the map's next event slot.</summary>
    static T Evento<T>(GestorEscena ge, Vector3 pos, bool disparadorActivo = true) where T : GestorEventos
    {
        GameObject go = Escenas.Objeto(typeof(T).Name, null, pos);
        BoxCollider caja = go.AddComponent<BoxCollider>();
        caja.isTrigger = true;
        // With false, the box starts off, for events that a saved cell or another event arms
        // later.
        caja.enabled = disparadorActivo;
        T ev = go.AddComponent<T>();
        // Appending keeps order, so an event's index in eventosMapa is the one its cell uses.
        // Biblioteca's picture, glass and switch are 0, 1 and 2, so the glass and switch use cells
        // [24, 3, 1] and [24, 3, 2].
        ge.eventosMapa = ge.eventosMapa.Append(ev).ToArray();
        return ev;
    }

    /// <summary>
    /// Objects sit on the ground plane, with only x and z given.
    /// </summary>
    static GameObject Obj(string nombre, float x = 0, float z = 0) => Escenas.Objeto(nombre, null, new Vector3(x, 0, z));

    /// <summary>A timeline as a scene holds it: off, playing once enabled.</summary>
    static PlayableDirector Timeline(double duracion)
    {
        PlayableDirector d = Obj("Timeline").AddComponent<PlayableDirector>();
        d.playOnAwake = true;
        d.playableAsset = new PlayableAsset { duration = duracion };
        // Off with playOnAwake set, so enabling it starts playback; the scare tests expect time
        // above 0.9 one second after entering.
        d.enabled = false;
        return d;
    }

    /// <summary>
    /// Map 25 (map id 24), the library: 0 a picture and 1 a glass to shoot (tag
    /// InteraccionProyectil), 2 the switch the broken glass uncovers (the lever Mecanismo).
    /// </summary>
    static void Biblioteca(GestorEscena ge)
    {
        // Scene index 25 uses map id 24, so its cells are datosMapas[24, 3, k].
        ge.idMapa = 24;
        var cuadro = Evento<EventoItemProyectil>(ge, new Vector3(-3, 2, 8));
        cuadro.tag = "InteraccionProyectil";
        // Kinematic at rest. The shot test sees it turn non-kinematic as it falls and kinematic
        // again once it rests.
        cuadro.gameObject.AddComponent<Rigidbody>().isKinematic = true;
        cuadro.gameObject.AddComponent<AudioSource>();
        BoxCollider marco = Escenas.Objeto("Marco", cuadro.transform).AddComponent<BoxCollider>();
        // The frame's collider starts off and reaches the event through its colCuadro field.
        marco.enabled = false;
        Inspector(cuadro, "colCuadro", marco);

        var vidrio = Evento<EventoRomperVidrio>(ge, new Vector3(3, 1, 8));
        vidrio.tag = "InteraccionProyectil";
        vidrio.gameObject.AddComponent<MeshRenderer>();
        vidrio.gameObject.AddComponent<AudioSource>();
        GameObject prefabs = Obj("PrefabsMapa");
        // The holder is inactive so its child serves as the broken-glass prefab; its copy is the
        // VidrioRoto(Clone) the shot test finds.
        prefabs.SetActive(false);
        vidrio.destroyedVersion = Escenas.Objeto("VidrioRoto", prefabs.transform);
        // Two fragments, whose rigidbodies the shot test expects to be kinematic 1.6 s after the
        // break.
        for (int k = 0; k < 2; k++)
        {
            GameObject trozo = Escenas.Objeto("Trozo", vidrio.destroyedVersion.transform);
            trozo.AddComponent<Rigidbody>();
            trozo.AddComponent<MeshCollider>();
        }

        // Starts with its trigger off; cell [24, 3, 1] arms it, either from the save or when the
        // glass is shot.
        var interruptor = Evento<EventoInterruptorBiblioteca>(ge, new Vector3(0, 0, 10), false);
        interruptor.tag = "Mecanismo";
        interruptor.gameObject.AddComponent<PalancaHabitacionSecreta>();
        interruptor.gameObject.AddComponent<AudioSource>();
        interruptor.gce = ge.GetComponent<GestorCargaEscenas>();
        interruptor.puerta = Obj("Puerta", 0, 14).AddComponent<BoxCollider>();
        interruptor.puertaEvento = Obj("PuertaEvento", 0, 14).AddComponent<BoxCollider>();
        interruptor.puertaEvento.enabled = false;
        // The glass gets the switch's box so breaking it can enable that trigger during play.
        vidrio.colliderInterruptor = interruptor.GetComponent<BoxCollider>();
    }

    /// <summary>
    /// Map 58, the final fight: its trigger (armed by map 2's event 2), the boss prefab, the final
    /// cinematic and the alternative ending.
    /// </summary>
    static void SalaFinal(GestorEscena ge)
    {
        GestorCargaEscenas gce = ge.GetComponent<GestorCargaEscenas>();
        // The fight trigger starts off; PelearHastaLaCinematicaFinal sets cell [2, 3, 2] to arm
        // it.
        var pelea = Evento<FinalBossFight>(ge, new Vector3(0, 0, 8), false);
        // The durations set the tests' waits. The fight cinematic takes 1.5 + 20 s, the final one
        // 30 s before scene 63, and the alternative one 40 s, waited as 41.5, before 62.
        Inspector(pelea, "duracionEvento", 20f);
        Inspector(pelea, "posicionFinalPj", Obj("PosicionFinalPj", 0, 10).transform);
        Inspector(pelea, "puerta1", Obj("Puerta1", 0, -2).AddComponent<Puertas>());
        Inspector(pelea, "gce", gce);
        var final = Obj("FinalCinematic").AddComponent<FinalCinematic>();
        var alternativo = Obj("AlternativeEnding").AddComponent<AlternativeEnding>();
        Inspector(final, "duracionEvento", 30f);
        Inspector(final, "gce", gce);
        Inspector(final, "finalAlternativo", alternativo);
        Inspector(alternativo, "duracionEvento", 40f);
        Inspector(alternativo, "gce", gce);

        GameObject prefabs = Obj("PrefabsBoss");
        // The inactive holder makes the boss a prefab; ge.boss points at it, and posicionInvoBoss
        // at z 60 marks the summoning point.
        prefabs.SetActive(false);
        GameObject boss = Escenas.Objeto("Boss", prefabs.transform);
        boss.tag = "Enemigo";
        boss.AddComponent<Animator>();
        boss.AddComponent<NavMeshAgent>();
        boss.AddComponent<CapsuleCollider>();
        boss.AddComponent<AudioSource>();
        boss.AddComponent<sonidos>().listaSonidos = new[] { Escenas.Clip("RecibirDanoBoss") };
        boss.AddComponent<EfectosBoss>().particulas = new[] { Escenas.Objeto("Golpe", boss.transform).AddComponent<ParticleSystem>() };
        boss.AddComponent<BossIA>();
        boss.AddComponent<RecibirAtaquesBoss>();
        ge.boss = boss.transform;
        ge.posicionInvoBoss = Obj("InvocacionBoss", 0, 60).transform;
    }

    /// <summary>A UI button whose OnClick is the ending's return to the title.</summary>
    static void Boton(EndGameReturnMenu menu)
    {
        // The same object's GestorCargaEscenas is given to the menu, and a click calls goToMenu.
        Inspector(menu, "gce", menu.GetComponent<GestorCargaEscenas>());
        menu.gameObject.AddComponent<Button>().onClick.AddListener(menu.goToMenu);
    }

    /// <summary>
    /// The final fight as the player plays it: walk in, the cinematic, then arrows at the boss
    /// until it drops to 200, which starts the final cinematic.
    /// </summary>
    RecibirAtaquesBoss PelearHastaLaCinematicaFinal(int documentos)
    {
        // Cell [2, 3, 2] arms the fight. Entries 0 to documentos-1 of estadoLibros are set to 1;
        // the tests use 14 for the alternative ending and 13 without it.
        Empezar(58, cp =>
        {
            cp.datosMapas[2, 3, 2] = 1;
            for (int k = 0; k < documentos; k++) cp.estadoLibros[k] = 1;
        });
        FinalBossFight pelea = Object.FindObjectOfType<FinalBossFight>();
        Assert.True(pelea.disparadorEvento.enabled);
        Entrar(pelea);
        Anfitrion.Segundos(1.5f);
        // After the 1.5 s fade, scene 60 loads on top, and it unloads once its 20 s have run.
        Assert.Contains("cargada 60 CinematicFinal1 (encima)", Anfitrion.registro);
        Anfitrion.Segundos(20);
        Assert.Contains("descargada 60 CinematicFinal1", Anfitrion.registro);
        Assert.False(Mov.restringirMov);
        // The fight is event 0 of this room, and its cell is set once the cinematic ends.
        Assert.Equal(1, CP.datosMapas[58, 3, 0]);
        RecibirAtaquesBoss boss = Object.FindObjectOfType<RecibirAtaquesBoss>();
        Assert.True(boss.finalFight);
        Assert.Equal(1000, boss.vida);

        Anfitrion.Segundos(4.5f);
        // Thirty-two hits on the boss's capsule end with scene 61 loaded on top and movement
        // locked again.
        for (int k = 0; k < 32; k++) Disparar(boss.GetComponent<CapsuleCollider>());
        Anfitrion.Segundos(1.5f);
        Assert.Contains("cargada 61 Escena61 (encima)", Anfitrion.registro);
        Assert.True(Mov.restringirMov);
        return boss;
    }

    /// <summary>A projectile of the player's crossbow, as a shot instantiates it, hits c.</summary>
    void Disparar(Component c)
    {
        // A copy of the player's first projectile prefab, placed one unit above the player and
        // told directly that it entered c's collider.
        Flechas flecha = Object.Instantiate(Mov.setProyectil[0], jugador.transform.position + Vector3.up, Quaternion.identity);
        Anfitrion.Mensaje(flecha.gameObject, "OnTriggerEnter", c.GetComponent<Collider>());
    }

    // ---------------------------------------------------------------------------------------
    // Job 42: cinematic events

    [Fact]
    public void CinematicaDeTriggerFundeCargaEncimaDevuelveElControlYNoSeRepite()
    {
        // Map 20 gets two cinematic triggers, the police room (event 0) and the lab screens (event
        // 1).
        piezas = (i, ge) =>
        {
            if (i != 20) return;
            var ev = Evento<EventoHabitacionPolicia>(ge, new Vector3(0, 0, 8));
            ev.gce = ge.GetComponent<GestorCargaEscenas>();
            ev.policeman = Obj("Policia", 6, 12);
            Inspector(ev, "pjPosition", Obj("PosicionPj", 6, 9).transform);
            var lab = Evento<CinematicaLaboratorioPantallas>(ge, new Vector3(0, 0, -8));
            lab.gce = ev.gce;
            Inspector(lab, "pjPosition", Obj("PosicionPjLab", 0, -12).transform);
            Inspector(lab, "lookRot", Obj("MirarLab", 0, -20).transform);
        };
        Empezar(20);
        EventoHabitacionPolicia evento = Object.FindObjectOfType<EventoHabitacionPolicia>();

        Entrar(evento);
        Anfitrion.Fotogramas(1);
        // One frame after entering, the fade image is up and movement is locked; the cinematic
        // scene follows 1.5 s later.
        Assert.True(Fades.imagenFade.enabled);
        Assert.True(Mov.restringirMov);
        Anfitrion.Segundos(1.5f);
        Assert.Contains("cargada 21 CinematicRoomPolice (encima)", Anfitrion.registro);
        Assert.False(Interfaz.enabled);

        // After the police cinematic, the player stands at pjPosition (6, 0, 9) and cell [20, 3,
        // 0] is saved.
        Anfitrion.Segundos(66);
        Assert.Contains("descargada 21 CinematicRoomPolice", Anfitrion.registro);
        Assert.True(Interfaz.enabled);
        Assert.False(Mov.restringirMov);
        Assert.Equal(new Vector3(6, 0, 9), jugador.transform.position);
        Assert.Equal(1, CP.datosMapas[20, 3, 0]);
        Anfitrion.Segundos(2);
        Assert.False(Fades.imagenFade.enabled);

        Recargar();
        evento = Object.FindObjectOfType<EventoHabitacionPolicia>();
        // On reload, the saved cell turns the trigger off and hides the policeman.
        Assert.False(evento.disparadorEvento.enabled);
        Assert.False(evento.policeman.activeSelf);

        // The lab screens: enemies stay still through the 60 s cinematic, and move again after.
        Anfitrion.Segundos(3);
        Entrar(Object.FindObjectOfType<CinematicaLaboratorioPantallas>());
        Anfitrion.Segundos(3.5f);
        Assert.Contains("cargada 46 CinematicLaboratorio (encima)", Anfitrion.registro);
        Assert.True(Mov.pausarEnemigos);
        Anfitrion.Segundos(58);
        Assert.Contains("descargada 46 CinematicLaboratorio", Anfitrion.registro);
        Assert.Equal(new Vector3(0, 0, -12), jugador.transform.position);
        // The lab event was appended second, so its cell is [20, 3, 1].
        Assert.Equal(1, CP.datosMapas[20, 3, 1]);
        Anfitrion.Segundos(2.1f);
        // Enemies stay paused past the unload and move again 2.1 s later.
        Assert.False(Mov.pausarEnemigos);
    }

    [Fact]
    public void CinematicaDeEntradaEmpiezaSolaAlCargarElMapaYNoSeRepite()
    {
        // The mansion entrance: the map's intro event, on the GestorEscena object, no trigger.
        piezas = (i, ge) =>
        {
            if (i != 12) return;
            // There is no trigger; presentacionAlInicio makes the map start it on load.
            var ev = ge.gameObject.AddComponent<EventoEntradaMansion>();
            ev.posicionPersonaje = Obj("PosicionPj", 0, 6).transform;
            ev.Enemigo1 = Obj("Enemigo1", 0, 12);
            ev.Enemigo1.SetActive(false);
            ge.eventosMapa = new GestorEventos[] { ev };
            ge.presentacionAlInicio = ev;
        };
        Empezar(12);
        Assert.Contains("cargada 11 Cinematica3 (encima)", Anfitrion.registro);
        Assert.True(Mov.restringirMov);
        Assert.False(Interfaz.enabled);

        Anfitrion.Segundos(29);
        // At 29 s the cinematic is still loaded beside the map, and by 31 s it is gone.
        Assert.Equal(2, SceneManager.sceneCount);
        Anfitrion.Segundos(2);
        Assert.Contains("descargada 11 Cinematica3", Anfitrion.registro);
        // Enemigo1 started inactive, and GameObject.Find returns only active objects, so the
        // cinematic's end activated it.
        Assert.True(GameObject.Find("Enemigo1"));
        Assert.Equal(new Vector3(0, 0, 6), jugador.transform.position);
        Assert.False(Mov.restringirMov);
        Assert.True(Interfaz.enabled);
        Assert.Equal(1, CP.datosMapas[12, 3, 0]);

        Recargar();
        Anfitrion.Segundos(1);
        // Scene 11 loads once across both starts, so the saved cell suppresses the intro on
        // reload.
        Assert.Equal(1, Anfitrion.registro.Count(l => l.StartsWith("cargada 11")));
        Assert.False(Mov.restringirMov);
    }

    [Fact]
    public void CinematicaDelAscensorCargaOtroMapaYNoGuardaNada()
    {
        // Started at the elevator with the interaction button (the generic lever Mecanismo).
        piezas = (i, ge) =>
        {
            if (i != 47) return;
            var ev = Evento<CinematicaAscensor>(ge, new Vector3(0, 0, 8));
            ev.gce = ge.GetComponent<GestorCargaEscenas>();
            ev.tag = "Mecanismo";
            ev.gameObject.AddComponent<PalancaHabitacionSecreta>();
        };
        Empezar(47);
        CinematicaAscensor evento = Object.FindObjectOfType<CinematicaAscensor>();
        // A snapshot of every cell, compared after the ride to show the elevator writes nothing.
        int[] datos = CP.datosMapas.Cast<int>().ToArray();
        Entrar(evento);
        Anfitrion.Fotogramas(1);
        // The button is pressed while the player is inside the Mecanismo trigger.
        Interaccion();
        Anfitrion.Segundos(1.5f);
        Assert.Contains("cargada 48 Escena48 (encima)", Anfitrion.registro);
        Assert.True(Mov.restringirMov);

        Anfitrion.Segundos(44);
        // Build index 42 becomes active, so the elevator lands on another map rather than
        // returning to 47.
        Assert.Equal(42, SceneManager.GetActiveScene().buildIndex);
        Anfitrion.Segundos(2);
        Assert.Equal(GameObject.Find("GestorEscena/PosicionInicial").transform.position, jugador.transform.position);
        Assert.False(Mov.restringirMov);
        Assert.True(Interfaz.enabled);
        Assert.Equal(datos, CP.datosMapas.Cast<int>());
    }

    [Fact]
    public void InterruptorArmadoPorLaCeldaDelVidrioPasaLaCinematicaYCambiaLaPuerta()
    {
        // The saved game has the library's glass (map 24, event 1) broken.
        Empezar(25, cp => cp.datosMapas[24, 3, 1] = 1);
        // The cell was set before loading, so the switch is armed without shooting the glass.
        EventoInterruptorBiblioteca interruptor = Object.FindObjectOfType<EventoInterruptorBiblioteca>();
        Assert.True(interruptor.disparadorEvento.enabled);

        Entrar(interruptor);
        Anfitrion.Fotogramas(1);
        Interaccion();
        Assert.True(Mov.restringirMov);
        // The interaction button is disabled while the event runs.
        Assert.False(jugador.GetComponent<BtnInteraccionAcciones>().botonInteraccion.enabled);
        Anfitrion.Segundos(1.6f);
        Assert.Contains("cargada 26 SalonAntiguoPuzzleSecuencia (encima)", Anfitrion.registro);
        Anfitrion.Segundos(7);
        Assert.Contains("descargada 26 SalonAntiguoPuzzleSecuencia", Anfitrion.registro);
        // The plain door collider gives way to the event door's, and cell [24, 3, 2] saves the
        // switch.
        Assert.False(interruptor.puerta.enabled);
        Assert.True(interruptor.puertaEvento.enabled);
        Assert.False(Mov.restringirMov);
        Assert.True(Interfaz.enabled);
        Assert.Equal(1, CP.datosMapas[24, 3, 2]);

        Recargar();
        // After reload, the saved switch cell leaves its trigger off.
        Assert.False(Object.FindObjectOfType<EventoInterruptorBiblioteca>().disparadorEvento.enabled);
    }

    // ---------------------------------------------------------------------------------------
    // Job 43: timeline and scripted scares

    [Fact]
    public void SustoConTimelineSeVeUnaVezYGuardaSuCelda()
    {
        // Map 16 holds the window scare, the door lock and the secret-room lever as events 0, 1
        // and 2, which match cells [16, 3, 0] to [16, 3, 2].
        piezas = (i, ge) =>
        {
            if (i != 16) return;
            var ev = Evento<EventoVentana>(ge, new Vector3(0, 0, 8));
            Inspector(ev, "timeLine1", Timeline(5));
            Inspector(ev, "duracionEvento", 5f);
            Inspector(ev, "camaraEvento", Obj("CamaraTimeline").AddComponent<Camera>());

            // Timed: doors slam behind the player. Their models stand on their side (X 270) and
            // swing about their forward axis, which reads back in Y.
            var bloquear = Evento<EventoBloquearPuerta>(ge, new Vector3(0, 0, -8));
            bloquear.gameObject.AddComponent<AudioSource>().playOnAwake = false;
            Transform izquierda = Obj("PuertaIzquierda", -1, -10).transform, derecha = Obj("PuertaDerecha", 1, -10).transform;
            izquierda.localRotation = Quaternion.Euler(270, 270, 0);
            derecha.localRotation = Quaternion.Euler(270, 90, 0);
            Inspector(bloquear, "puertaIzquierda", izquierda);
            Inspector(bloquear, "puertaDerecha", derecha);
            Inspector(bloquear, "eventsCamPos", Obj("PuntoCamaraPuertas", 0, -4).transform);
            BoxCollider bloqueo = Obj("Bloqueo", 0, -10).AddComponent<BoxCollider>();
            bloqueo.enabled = false;
            Inspector(bloquear, "puertaBloqueada", bloqueo);

            // The lever tilts from its upright rest pose, the gears turn, the gate rises.
            var secreta = Evento<EventoHabitacionSecreta>(ge, new Vector3(8, 0, 0));
            secreta.tag = "Mecanismo";
            secreta.gameObject.AddComponent<PalancaHabitacionSecreta>();
            secreta.gameObject.AddComponent<AudioSource>();
            secreta.gameObject.AddComponent<sonidos>().listaSonidos = new[] { Escenas.Clip("ArranqueMecanismo") };
            Escenas.Objeto("Base", secreta.transform);
            Escenas.Objeto("PuntoCamara", secreta.transform, new Vector3(0, 2, -4));
            secreta.reja = Escenas.Objeto("Reja", null, new Vector3(8, -3.5f, 6)).transform;
            secreta.reja.rotation = Quaternion.Euler(-90, 0, 0);
            secreta.engranes = new[] { Obj("Engrane").AddComponent<Animator>() };
            secreta.audioEngranes = secreta.engranes[0].gameObject.AddComponent<AudioSource>();
            secreta.imgStatuesRoom = Obj("ImagenEstatuas").AddComponent<Canvas>();
        };
        Empezar(16);
        EventoVentana evento = Object.FindObjectOfType<EventoVentana>();
        PlayableDirector timeline = GameObject.Find("Timeline").GetComponent<PlayableDirector>();
        Camera principal = Interfaz.GetComponent<OrdenCamaras>().camaraPricipal;

        Entrar(evento);
        Anfitrion.Segundos(1);
        Assert.True(timeline.enabled);
        Assert.True(timeline.time > 0.9);
        Assert.False(principal.enabled);
        Assert.True(Mov.anim.GetBool("asustado"));
        Assert.True(Mov.restringirMov);

        Anfitrion.Segundos(4.1f);
        Assert.False(timeline.enabled);
        Assert.True(principal.enabled);
        Assert.False(Mov.restringirMov);
        Assert.Equal(1, CP.datosMapas[16, 3, 0]);

        Anfitrion.Segundos(2);
        Entrar(Object.FindObjectOfType<EventoBloquearPuerta>());
        Anfitrion.Segundos(0.2f);
        Assert.True(Mov.restringirMov);
        Anfitrion.Segundos(3);
        // The doors read 270 and 90 in Y before and about 358 and 2 after, so each turned about 88
        // degrees toward zero.
        Assert.Equal(358, GameObject.Find("PuertaIzquierda").transform.localEulerAngles.y, 0.5f);
        Assert.Equal(2, GameObject.Find("PuertaDerecha").transform.localEulerAngles.y, 0.5f);
        Assert.True(GameObject.Find("Bloqueo").GetComponent<BoxCollider>().enabled);
        Assert.False(Mov.restringirMov);
        Assert.Equal(1, CP.datosMapas[16, 3, 1]);
        Anfitrion.Segundos(2);
        Assert.False(Mov.pausarEnemigos);

        EventoHabitacionSecreta secreta = Object.FindObjectOfType<EventoHabitacionSecreta>();
        Entrar(secreta);
        Anfitrion.Fotogramas(1);
        Interaccion();
        Anfitrion.Segundos(4);
        // Four seconds in, the lever has tilted to about 71 degrees on X.
        Assert.Equal(71, secreta.transform.eulerAngles.x, 1f);
        Anfitrion.Segundos(8.5f);
        // The gate, placed at y -3.5, ends near -3.3.
        Assert.Equal(-3.3f, secreta.reja.localPosition.y, 0.05f);
        Assert.Equal(1, CP.datosMapas[16, 3, 2]);

        Recargar();
        Assert.False(Object.FindObjectOfType<EventoVentana>().disparadorEvento.enabled);
        // After reload, the window trigger stays off and the door block stays on, both from their
        // saved cells.
        Assert.True(GameObject.Find("Bloqueo").GetComponent<BoxCollider>().enabled);
    }

    [Fact]
    public void SustoQueNoGuardaNadaSeVuelveAVerAlRecargar()
    {
        piezas = (i, ge) =>
        {
            if (i != 40) return;
            var ev = Evento<BosqueAparicion1>(ge, new Vector3(0, 0, 8));
            ev.timeLine1 = Timeline(3);
            ev.eventsCamPos = Obj("PuntoCamara", 5, 15).transform;
            ev.duracionEvento = 3;
        };
        Empezar(40);
        // A snapshot for checking that neither run writes a cell.
        int[] datos = CP.datosMapas.Cast<int>().ToArray();
        // The scare saves nothing, so its trigger is on again in the second pass.
        for (int vez = 0; vez < 2; vez++)
        {
            BosqueAparicion1 evento = Object.FindObjectOfType<BosqueAparicion1>();
            Assert.True(evento.disparadorEvento.enabled);
            Entrar(evento);
            Anfitrion.Segundos(1);
            Assert.True(Mov.camaraScript.eventoCamara);
            Assert.True(evento.timeLine1.time > 0.9);
            Assert.True(Mov.restringirMov);
            Anfitrion.Segundos(4);
            Assert.False(Mov.camaraScript.eventoCamara);
            Assert.False(Mov.restringirMov);
            Assert.Equal(datos, CP.datosMapas.Cast<int>());
            Recargar();
        }
    }

    // ---------------------------------------------------------------------------------------
    // Job 44: shot events

    [Fact]
    public void ProyectilRompeElVidrioGuardaYArmaElInterruptorYElCuadroNoGuardaNada()
    {
        Empezar(25);
        EventoItemProyectil cuadro = Object.FindObjectOfType<EventoItemProyectil>();
        EventoRomperVidrio vidrio = Object.FindObjectOfType<EventoRomperVidrio>();
        EventoInterruptorBiblioteca interruptor = Object.FindObjectOfType<EventoInterruptorBiblioteca>();
        // This save has no broken glass, so the switch starts off.
        Assert.False(interruptor.disparadorEvento.enabled);
        int[] datos = CP.datosMapas.Cast<int>().ToArray();

        // The picture falls, its glass sounds, then it rests; nothing is saved.
        Disparar(cuadro);
        // The hit makes the picture fall and turns its trigger off at once.
        Assert.False(cuadro.GetComponent<Rigidbody>().isKinematic);
        Assert.False(cuadro.disparadorEvento.enabled);
        Anfitrion.Segundos(0.8f);
        Assert.Single(cuadro.GetComponent<AudioSource>().reproducidos);
        Anfitrion.Segundos(1.5f);
        Assert.True(cuadro.GetComponent<Rigidbody>().isKinematic);
        Assert.Equal(datos, CP.datosMapas.Cast<int>());

        Disparar(vidrio);
        Anfitrion.Fotogramas(1);
        // One frame after the hit, the broken copy exists, the whole glass is hidden, cell [24, 3,
        // 1] is saved, and the switch is armed.
        Assert.NotNull(GameObject.Find("VidrioRoto(Clone)"));
        Assert.False(vidrio.GetComponent<MeshRenderer>().enabled);
        Assert.Equal(1, CP.datosMapas[24, 3, 1]);
        Assert.True(interruptor.disparadorEvento.enabled);
        Anfitrion.Segundos(1.6f);
        Assert.All(GameObject.Find("VidrioRoto(Clone)").GetComponentsInChildren<Rigidbody>(), r => Assert.True(r.isKinematic));

        // Again: the glass stays broken, the switch armed, the picture back on its wall.
        Recargar();
        // After reload, the saved glass event is gone, while the picture, which saved nothing, can
        // be shot again.
        Assert.Null(Object.FindObjectOfType<EventoRomperVidrio>());
        Assert.True(Object.FindObjectOfType<EventoInterruptorBiblioteca>().disparadorEvento.enabled);
        Assert.True(Object.FindObjectOfType<EventoItemProyectil>().disparadorEvento.enabled);
    }

    // ---------------------------------------------------------------------------------------
    // Job 45: final fight and endings

    [Fact]
    public void ConLos14DocumentosElFinalEsLaEscena63YLuego62YVuelveAlTitulo()
    {
        RecibirAtaquesBoss boss = PelearHastaLaCinematicaFinal(14);
        Assert.Equal(1000, boss.vida);
        ControlPersistencia viejo = CP;
        AlternativeEnding alternativo = Object.FindObjectOfType<AlternativeEnding>();

        // With 14 documents, the final cinematic's 30 s lead to scene 63, and its 40 s lead to 62.
        Anfitrion.Segundos(30);
        Assert.Equal(63, SceneManager.GetActiveScene().buildIndex);
        Anfitrion.Segundos(41.5f);
        Assert.Equal(62, SceneManager.GetActiveScene().buildIndex);

        // A click on the credits returns to the title. The old control, the player and the ending
        // are destroyed, and a new control leaves a single Player.
        ExecuteEvents.Puntero(GameObject.Find("Creditos"), EventTriggerType.PointerClick, new PointerEventData());
        Anfitrion.Fotogramas(1);
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        Assert.False(viejo);
        Assert.False(jugador);
        Assert.False(alternativo);
        Assert.NotNull(CP);
        Assert.Single(GameObject.FindGameObjectsWithTag("Player"));
    }

    [Fact]
    public void ConMenosDocumentosElFinalEsLaEscena62()
    {
        // With 13 documents, the 30 s cinematic leads straight to 62, and scene 63 never loads.
        PelearHastaLaCinematicaFinal(13);
        Anfitrion.Segundos(30);
        Assert.Equal(62, SceneManager.GetActiveScene().buildIndex);
        Assert.DoesNotContain(Anfitrion.registro, l => l.StartsWith("cargada 63"));
    }

    // ---------------------------------------------------------------------------------------
    // Job 46: small components

    [Fact]
    public void LosComponentesPequenosFuncionanSolos()
    {
        // Scene 7 has no map, so the piece adds the timeline-end component to that cinematic
        // scene.
        piezas = (i, ge) => { if (i == 7) Obj("FinTimeline").AddComponent<DesactivarEscena>(); };
        Empezar(16);
        GameObject fondo = null, esfera = null;
        ColisionEmpujarEnemigos empujar = null;
        // Built in the running host after the player exists, so the push child can hang from the
        // player.
        Anfitrion.Construir(() =>
        {
            fondo = Obj("Fondo");
            fondo.AddComponent<MeshRenderer>();
            fondo.AddComponent<OffsetMovement>().scrollSpeed = 0.5f;
            GameObject prefabs = Obj("Prefabs");
            prefabs.SetActive(false);
            esfera = Escenas.Objeto("Esfera", prefabs.transform);
            var spawner = Obj("Spawner").AddComponent<DemoSceneSpawner>();
            spawner.Prefab = esfera;
            spawner.Spawners = new[] { Obj("P1", 2).transform, Obj("P2", -2).transform };
            GameObject hijo = Escenas.Objeto("EmpujarEnemigos", jugador.transform);
            hijo.AddComponent<SphereCollider>().isTrigger = true;
            empujar = hijo.AddComponent<ColisionEmpujarEnemigos>();
        });

        // The texture scrolls with time; the spawner drops a copy at each point every 0.7 s and
        // clears each copy 6 s later.
        Anfitrion.Segundos(0.75f);
        Vector2 desplazamiento = fondo.GetComponent<MeshRenderer>().material.mainTextureOffset;
        // With scrollSpeed 0.5, the offset tracks Time.time at 0.9 per second in x and -0.5 in y.
        Assert.Equal(0.9f * Time.time, desplazamiento.x, 3);
        Assert.Equal(-0.5f * Time.time, desplazamiento.y, 3);
        GameObject[] copias = Object.FindObjectsOfType<Transform>().Where(t => t.name == "Esfera(Clone)").Select(t => t.gameObject).ToArray();
        // By 0.75 s, one 0.7 s cycle has placed one copy at each point, x 2 and x -2.
        Assert.Equal(new[] { 2f, -2f }, copias.Select(c => c.transform.position.x).OrderByDescending(x => x));
        Anfitrion.Segundos(6);
        // Six seconds later, those copies are destroyed.
        Assert.All(copias, c => Assert.False(c));

        // An enemy pushed against a fallen player slows its animation until it leaves.
        Mov.anim.estado = "enPiso";
        Collider enemigo = Obj("Enemigo").AddComponent<CapsuleCollider>();
        Anfitrion.Mensaje(empujar.gameObject, "OnTriggerEnter", enemigo);
        // The animation runs at 0.3 while the enemy touches the fallen player and returns to 1
        // when it leaves.
        Assert.Equal(0.3f, Mov.anim.speed);
        Anfitrion.Mensaje(empujar.gameObject, "OnTriggerExit", enemigo);
        Assert.Equal(1f, Mov.anim.speed);

        // The loading screen's smoke scrolls and its text pulses while shown.
        jugador.GetComponent<BtnInteraccionAcciones>().fadeCArgarEscena(true, 0.5f);
        Anfitrion.Segundos(0.6f);
        Transform cargando = Fades.imagenSegundaCargando.transform;
        Assert.True(cargando.gameObject.activeSelf);
        // Children 3 and 0 of the loading image are the smoke and the text.
        float humo = cargando.GetChild(3).GetComponent<RawImage>().uvRect.x;
        float alfa = cargando.GetChild(0).GetComponent<Text>().color.a;
        Anfitrion.Segundos(0.3f);
        // Within 0.3 s the smoke's uvRect.x has decreased and the text's alpha has changed.
        Assert.True(cargando.GetChild(3).GetComponent<RawImage>().uvRect.x < humo);
        Assert.NotEqual(alfa, cargando.GetChild(0).GetComponent<Text>().color.a);

        // A cinematic on top hides the play interface; its timeline's end event closes it.
        Object.FindObjectOfType<GestorCargaEscenas>().cargarCinematica(7);
        Anfitrion.Fotogramas(2);
        // With scene 7 loaded on top, the play canvas is hidden; cerrarEscena(7) unloads it,
        // leaving one scene.
        Assert.False(Interfaz.enabled);
        Object.FindObjectOfType<DesactivarEscena>().cerrarEscena(7);
        Anfitrion.Fotogramas(1);
        Assert.Contains("descargada 7 Escena7", Anfitrion.registro);
        Assert.Equal(1, SceneManager.sceneCount);
    }
}
