/*
 * Runs whole play sessions of one map at a time. NuevoControl resets the shared
 * ControlPersistencia, the test seeds its saved data, and Jugar builds the player and loads a map
 * whose pieces come from a callback. The player is then moved by sending it trigger messages and
 * pressing the interaction button, and the assertions read back scene objects and the persistence
 * singleton. Because of this the call order is fixed: NuevoControl, seeding, Jugar, then Entrar,
 * Pulsar and Salir. The map builder stays installed for every later load, so door transitions and
 * reloads build their maps through the same callback.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;
using Xunit;

// Jobs 3, 15, 19, 20 and 22: map setup, the interaction button, doors, pushing / stairs /
// examining, saving.
public class PuertasYGuardadoTests : PruebaJuego
{
    /// <summary>
    /// Set by Jugar. Entrar, Salir and Retenido all read it, so none of them may run before Jugar.
    /// </summary>
    GameObject jugador;
    /// <summary>
    /// Read from the static property at every use rather than kept, so it reaches whichever
    /// instance the latest NuevoControl installed.
    /// </summary>
    static ControlPersistencia CP => ControlPersistencia.controlPersistencia;

    /// <summary>
    /// A game as it runs: the player as scene 0 holds it (with the item prefabs BaseDatosObjetos
    /// restores saved slots from), then the map `primero` loads; every map index loaded builds
    /// the host's map plus piezas(index, map).
    /// </summary>
    void Jugar(int primero, Action<int, GestorEscena> piezas)
    {
        // Installed before LoadScene so that the first load already runs it. It stays in place
        // afterwards, and the index passed to piezas lets one callback lay out different maps, as
        // the door test does for maps 8 and 9.
        Anfitrion.constructorEscenas = i =>
        {
            GameObject mapa = Escenas.ConstruirMapa(i);
            // An index for which ConstruirMapa returns null gets no pieces at all.
            if (mapa != null) piezas(i, mapa.GetComponent<GestorEscena>());
        };
        jugador = Escenas.ConstruirJugador();
        SceneManager.LoadScene(primero);
        // Three frames pass so the loaded map can place the player and restore its saved state
        // before the test asserts.
        Anfitrion.Fotogramas(3);
    }

    /// <summary>
    /// Builds a door that the interaction button recognises by its "Puerta" tag. It has a trigger
    /// collider, an audio source that stays silent until played, the target map index, and the door
    /// of that map where the player arrives.
    /// </summary>
    static Puertas Puerta(string nombre, Vector3 pos, int escenaSiguiente, int llegada, string texto = "")
    {
        GameObject go = Escenas.Objeto(nombre, null, pos);
        go.tag = "Puerta";
        go.AddComponent<BoxCollider>().isTrigger = true;
        go.AddComponent<AudioSource>().playOnAwake = false;
        Puertas p = go.AddComponent<Puertas>();
        // The arrival point sits one unit along the door's local z. The transition test checks
        // that the player lands exactly on the target door's "Llegada" child.
        p.posicion = Escenas.Objeto("Llegada", go.transform, new Vector3(0, 0, 1)).transform;
        p.escenaSiguiente = escenaSiguiente;
        p.idPuertaSiguiente = llegada;
        p.textoPuerta = texto;
        // The clips carry fixed names so tests can look for them in AudioSource.reproducidos, as
        // with "PuertaBloqueada" and "CerrarPuerta".
        p.sonidoAbrir = Escenas.Clip("AbrirPuerta");
        p.sonidoCerrar = Escenas.Clip("CerrarPuerta");
        p.sonidoDesbloquear = Escenas.Clip("DesbloquearPuerta");
        p.sonidoBloqueada = Escenas.Clip("PuertaBloqueada");
        return p;
    }

    /// <summary>
    /// The tag alone decides how the button treats the object. The button test uses a tag it has no
    /// case for, to check that such an object is passed over.
    /// </summary>
    static GameObject Etiquetado(string nombre, string tag, Vector3 pos)
    {
        GameObject go = Escenas.Objeto(nombre, null, pos);
        go.tag = tag;
        go.AddComponent<BoxCollider>().isTrigger = true;
        return go;
    }

    static ObjetosExtra Extra(string nombre, string texto)
    {
        // Every extra sits at (1, 0, 4) with the "ObjetoExtra" tag, and the tests expect the
        // button to show its textoObjetoExtra.
        ObjetosExtra oe = Etiquetado(nombre, "ObjetoExtra", new Vector3(1, 0, 4)).AddComponent<ObjetosExtra>();
        oe.textoObjetoExtra = texto;
        return oe;
    }

    static T Nuevo<T>(string nombre, Transform padre = null) where T : Component => Escenas.Objeto(nombre, padre).AddComponent<T>();

    /// <summary>
    /// Trigger contact is simulated by sending OnTriggerEnter straight to the player with the other
    /// object's collider; one frame then lets the player record it. Salir undoes this the same way,
    /// so the next Entrar can target a different object.
    /// </summary>
    void Entrar(Component c) { Anfitrion.Mensaje(jugador, "OnTriggerEnter", c.GetComponent<Collider>()); Anfitrion.Fotogramas(1); }
    void Salir(Component c) { Anfitrion.Mensaje(jugador, "OnTriggerExit", c.GetComponent<Collider>()); Anfitrion.Fotogramas(1); }

    /// <summary>The on-screen "Interaccion" button pressed and released.</summary>
    static void Pulsar()
    {
        // One frame after the press lets the player handle it before the test reads the result.
        Interaccion();
        Anfitrion.Fotogramas(1);
    }
    /// <summary>
    /// True while the player's movement is held, as during a door transition or while the save
    /// panel is open.
    /// </summary>
    bool Retenido => jugador.GetComponent<movAnimRbdy>().restringirMov;

    // Job 3
    [Fact]
    public void ElMapaColocaAlJugadorYRestauraLoGuardado()
    {
        NuevoControl();
        // Each row is (kind, slot, value), written into datosMapas[8, kind, slot]. Read against
        // the asserts: kind 0 holds doors (door 0 open, door 1 shut), 1 items (item 0 already
        // taken, so hidden), 2 puzzles (the chest solved, its collider off), 3 events (the gate
        // raised to y 8.1) and 4 enemies (enemy 0 gone).
        int[,] celdas = { { 0, 0, 1 }, { 0, 1, 0 }, { 1, 0, 0 }, { 1, 1, 1 }, { 2, 0, 1 }, { 3, 0, 1 }, { 4, 0, 1 }, { 4, 1, 0 } };
        for (int c = 0; c < celdas.GetLength(0); c++) CP.datosMapas[8, celdas[c, 0], celdas[c, 1]] = celdas[c, 2];
        // With estadoLibros[4] set, the document whose id is 4 stays hidden while the one with id
        // 3 is switched on, as the final document check shows.
        CP.estadoLibros[4] = 1;
        var p = new Dictionary<string, Component>();
        Jugar(8, (i, ge) =>
        {
            ge.posicionPuertas = new[] { Puerta("Puerta0", new Vector3(5, 0, 0), 9, 0), Puerta("Puerta1", new Vector3(-5, 0, 0), 9, 1) };
            ge.itemsMapa = new AccionesInventario[] { Nuevo<Llave1>("Item0"), Nuevo<Llave2>("Item1") };
            GestorPuzleCofre cofre = Etiquetado("Cofre", "Puzzle", Vector3.zero).AddComponent<GestorPuzleCofre>();
            cofre.objetoCamara = Escenas.Objeto("CamaraCofre", cofre.transform);
            ge.puzzlesMapa = new GestorPuzzles[] { cofre };
            EventoRejaGpasillo reja = Nuevo<EventoRejaGpasillo>("EventoReja");
            reja.reja = Escenas.Objeto("Reja", reja.transform).transform;
            ge.eventosMapa = new GestorEventos[] { reja };
            ge.enemigosMapa = new[] { Nuevo<EnemyManager>("Enemigo0"), Nuevo<EnemyManager>("Enemigo1") };
            ge.documentos = new[] { Nuevo<ItemDocumento>("Doc3"), Nuevo<ItemDocumento>("Doc4") };
            ge.documentos[0].id = 3;
            ge.documentos[1].id = 4;
            // All documents start inactive, so the final check shows exactly which ones the map
            // switched on.
            foreach (ItemDocumento d in ge.documentos) d.gameObject.SetActive(false);
            // The boss prefab and where it appears (probInvocacionBoss 100: a certain roll).
            ge.escenaBossEmpezando = true;
            ge.posicionInvoBoss = Escenas.Objeto("InvocacionBoss", ge.transform, new Vector3(3, 0, -3)).transform;
            // The boss template lives under an inactive holder so it never runs by itself. The map
            // spawns a copy at posicionInvoBoss, as the last two asserts check.
            Transform prefabs = Escenas.Objeto("PrefabsMapa", null).transform;
            prefabs.gameObject.SetActive(false);
            ge.boss = Escenas.Objeto("Boss", prefabs).transform;
            ge.boss.gameObject.AddComponent<Animator>();
            ge.boss.gameObject.AddComponent<NavMeshAgent>();
            ge.boss.gameObject.AddComponent<BossIA>();
            // The callback runs inside the load, so the objects the asserts need are handed out
            // through this dictionary.
            p["cofre"] = cofre; p["reja"] = reja;
        });
        // The map root is looked up by name once the load has finished.
        GestorEscena g = GameObject.Find("GestorEscena").GetComponent<GestorEscena>();

        Assert.Equal(g.posicionInicialPersonaje.position, jugador.transform.position);
        Assert.False(CP.iniciandoPartida);
        Assert.Equal(8, CP.numEscenaGuardado);
        // idPuerta is (map, kind, slot), so door 1 of map 8 is {8, 0, 1}. Items follow the same
        // pattern with kind 1, giving {8, 1, 1} for item 1.
        Assert.Equal(new[] { 1, 0 }, Array.ConvertAll(g.posicionPuertas, d => d.estadoPuerta));
        Assert.Equal(new[] { 8, 0, 1 }, g.posicionPuertas[1].idPuerta);
        Assert.Equal(new[] { false, true }, Array.ConvertAll(g.itemsMapa, it => it.gameObject.activeSelf));
        Assert.Equal(new[] { 8, 1, 1 }, g.itemsMapa[1].idDrop);
        Assert.False(p["cofre"].GetComponent<BoxCollider>().enabled);
        Assert.Equal(8.1f, ((EventoRejaGpasillo)p["reja"]).reja.localPosition.y, 3);
        Assert.Equal(new[] { false, true }, Array.ConvertAll(g.enemigosMapa, e => e.gameObject.activeSelf));
        Assert.Equal(new[] { true, false }, Array.ConvertAll(g.documentos, d => d.gameObject.activeSelf));
        Assert.NotNull(g.bossInstancia);
        Assert.Equal(g.posicionInvoBoss.position, g.bossInstancia.position);
    }

    // Job 15
    [Fact]
    public void ElBotonTomaElPrimerObjetoEtiquetadoEIgnoraElDesconocido()
    {
        NuevoControl();
        // The door is left locked, so the first press must answer from it rather than lead
        // through.
        CP.datosMapas[8, 0, 0] = 0;
        var p = new Dictionary<string, Component>();
        Jugar(8, (i, ge) =>
        {
            // "Farol" is a tag the button has no case for. Entering it first checks that it is
            // skipped rather than standing in front of the door.
            p["raro"] = Etiquetado("Farol", "Farol", new Vector3(0, 0, 5)).transform;
            ge.posicionPuertas = new[] { Puerta("Puerta0", new Vector3(0, 0, 6), 9, 0, "Esta cerrada") };
            p["extra"] = Extra("Cuadro", "Un cuadro viejo");
        });
        Entrar(p["raro"]);
        Entrar(GameObject.Find("Puerta0").transform);
        Entrar(p["extra"]);

        // Three triggers are held at once. The first press answers from the door, with its text
        // and its locked sound, and the next press moves on to the extra.
        Pulsar();
        Assert.Equal("Esta cerrada", Bocadillo());
        Assert.Contains(GameObject.Find("Puerta0").GetComponent<AudioSource>().reproducidos, c => c.name == "PuertaBloqueada");
        Pulsar();
        Assert.Equal("Un cuadro viejo", Bocadillo());
    }

    // Job 19
    [Fact]
    public void UnaPuertaAbiertaLlevaAlSiguienteMapaYDejaAlJugadorEnSuPuerta()
    {
        NuevoControl();
        // Door 0 of map 8 starts open, so the press leads straight through.
        CP.datosMapas[8, 0, 0] = 1;
        // Map 8's single door leads to map 9 and arrives at door 1. Map 9 gets two doors back, so
        // the arrival must pick the second one, whose "Llegada" is at (-5, 0, 7) + (0, 0, 1) =
        // (-5, 0, 8).
        Jugar(8, (i, ge) => ge.posicionPuertas = i == 8
            ? new[] { Puerta("Puerta0", new Vector3(0, 0, 6), 9, 1) }
            : new[] { Puerta("Puerta0", new Vector3(5, 0, 0), 8, 0), Puerta("Puerta1", new Vector3(-5, 0, 7), 8, 0) });
        Entrar(GameObject.Find("Puerta0").transform);

        Pulsar();
        // Movement is held from the press onward through the fade.
        Assert.True(Retenido);
        // After 1.1 seconds the transition has reached map 9 and recorded it as the saved scene.
        Anfitrion.Segundos(1.1f);
        Assert.Equal(9, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal(9, CP.numEscenaGuardado);
        Transform llegada = GameObject.Find("Puerta1/Llegada").transform;
        Assert.Equal(llegada.position, jugador.transform.position);
        Assert.True(Retenido);

        // The door shuts behind the player, who gets control back once the map has faded in.
        Assert.Contains(GameObject.Find("Puerta1").GetComponent<AudioSource>().reproducidos, c => c.name == "CerrarPuerta");
        // Another 1.8 seconds lets the fade-in finish and hands control back.
        Anfitrion.Segundos(1.8f);
        Assert.False(Retenido);
        Assert.True(GameObject.Find("GestorEscena").GetComponent<GestorEscena>().listoParaPasar);
    }

    // Job 19
    [Fact]
    public void UnaPuertaCerradaSeAbreConSuLlaveYSinEllaMuestraSuTexto()
    {
        NuevoControl();
        // Both doors are locked, and the only key held is id 14, in inventory slot 0.
        CP.datosMapas[8, 0, 0] = CP.datosMapas[8, 0, 1] = 0;
        CP.idInventario[0] = 14;
        Jugar(8, (i, ge) =>
        {
            ge.posicionPuertas = new[] { Puerta("Puerta0", new Vector3(0, 0, 6), 9, 0, "Cerrada con llave"), Puerta("Puerta1", new Vector3(3, 0, 6), 9, 0, "Hace falta otra llave") };
            ge.posicionPuertas[0].llaveIdDesbloqueo = 14;
            ge.posicionPuertas[1].llaveIdDesbloqueo = 15;
        });
        ObjetoEsperado slot = GameObject.Find("Interfaz/Inventario/PanelInventarioMarco/GestorSlots/Slot0/Boton").GetComponent<ObjetoEsperado>();
        Assert.Equal(14, slot.objeto.idObjeto);
        Puertas[] puertas = GameObject.Find("GestorEscena").GetComponent<GestorEscena>().posicionPuertas;

        // Door 1 wants key 15, so the press only shows its text and the key stays in the slot.
        Entrar(puertas[1]);
        Pulsar();
        Assert.Equal("Hace falta otra llave", Bocadillo());
        Assert.Equal(0, puertas[1].estadoPuerta);
        Assert.True(slot.ocupado);
        // Leaving before the next entry keeps door 1 from answering the next press.
        Salir(puertas[1]);

        Entrar(puertas[0]);
        // Key 14 matches door 0. The door opens, its open state is saved in datosMapas, and slot 0
        // is emptied, with idInventario reading 100 afterwards.
        Pulsar();
        Assert.Equal(1, puertas[0].estadoPuerta);
        Assert.Equal(1, CP.datosMapas[8, 0, 0]);
        Assert.False(slot.ocupado);
        Assert.Equal(100, CP.idInventario[0]);
        Salir(puertas[0]);

        // Unlocked, it now leads on.
        Entrar(puertas[0]);
        Pulsar();
        Anfitrion.Segundos(1.1f);
        Assert.Equal(9, SceneManager.GetActiveScene().buildIndex);
    }

    // Job 19
    [Fact]
    public void LasPuertasDelLaboratorioSeAbrenAlLlegarYSeCierranAlIrse()
    {
        NuevoControl();
        Transform izq = null, der = null;
        Jugar(8, (i, ge) =>
        {
            // The object is untagged, so the interaction button ignores it; these doors react to
            // the player's trigger alone.
            GameObject lab = Etiquetado("PuertasLaboratorio", "Untagged", new Vector3(0, 0, 6));
            lab.AddComponent<AudioSource>().playOnAwake = false;
            PuertasLaboratorio pl = lab.AddComponent<PuertasLaboratorio>();
            izq = Escenas.Objeto("Izquierda", lab.transform).transform;
            der = Escenas.Objeto("Derecha", lab.transform).transform;
            // Inspector writes the named field of the component, here the two door leaves.
            Inspector(pl, "izquierda", izq);
            Inspector(pl, "derecha", der);
        });
        Collider capsula = jugador.GetComponent<Collider>();
        GameObject puertas = GameObject.Find("PuertasLaboratorio");

        // Here the message goes the other way: the doors receive it with the player's capsule,
        // since they watch their own trigger.
        Anfitrion.Mensaje(puertas, "OnTriggerEnter", capsula);
        Anfitrion.Segundos(1.2f);
        // After 1.2 seconds the leaves have slid apart on local x, the right one to +0.99 and the
        // left to -0.99. Leaving brings both back to 0.
        Assert.Equal(0.99f, der.localPosition.x, 3);
        Assert.Equal(-0.99f, izq.localPosition.x, 3);
        Anfitrion.Mensaje(puertas, "OnTriggerExit", capsula);
        Anfitrion.Segundos(1.2f);
        Assert.Equal(0f, der.localPosition.x, 3);
        Assert.Equal(0f, izq.localPosition.x, 3);
    }

    // Job 20
    [Fact]
    public void ExaminarEmpujarYSubirEscalerasDentroDelMapa()
    {
        NuevoControl();
        var p = new Dictionary<string, Component>();
        Jugar(8, (i, ge) =>
        {
            p["extra"] = Extra("Estatua", "Una estatua de bronce");
            // The furniture stands at z 6, and its push side is a child one unit toward the
            // player, at world z 5.
            Transform mueble = Escenas.Objeto("Mueble", null, new Vector3(0, 0, 6)).transform;
            GameObject lado = Etiquetado("EmpujarMadera", "Empujable", Vector3.zero);
            lado.transform.SetParent(mueble, false);
            lado.transform.localPosition = new Vector3(0, 0, -1);
            p["lado"] = lado.transform;
            EscalerasCambioNivel esc = Etiquetado("Escalera", "EscaleraNivel", new Vector3(-2, 0, 4)).AddComponent<EscalerasCambioNivel>();
            esc.posicionDestino = Escenas.Objeto("Arriba", null, new Vector3(-2, 4, 10)).transform;
            p["escalera"] = esc;
        });
        Transform mueble = GameObject.Find("Mueble").transform;

        Entrar(p["extra"]);
        Pulsar();
        Assert.Equal("Una estatua de bronce", Bocadillo());
        Salir(p["extra"]);

        // The push side takes the player; walking forward carries the furniture until released.
        Entrar(p["lado"]);
        // Taking hold parents the furniture to the player, so it moves with them.
        Pulsar();
        Assert.Same(jugador.transform, mueble.parent);
        // Forward input for 1.5 seconds must carry the furniture past z 6.5.
        Anfitrion.Eje("Vertical", 1);
        Anfitrion.Segundos(1.5f);
        Anfitrion.Eje("Vertical", 0);
        Assert.True(mueble.position.z > 6.5f, "mueble en " + mueble.position);
        // A second press lets go, and the furniture stays where it stopped.
        Pulsar();
        Assert.Null(mueble.parent);
        Vector3 dejado = mueble.position;
        Anfitrion.Segundos(0.5f);

        // The stairs move the player to posicionDestino. The furniture staying at dejado shows it
        // was no longer being carried.
        Entrar(p["escalera"]);
        Pulsar();
        Anfitrion.Segundos(1.2f);
        Assert.Equal(new Vector3(-2, 4, 10), jugador.transform.position);
        Assert.Equal(dejado, mueble.position);
    }

    // Job 22
    [Fact]
    public void ElPuntoDeGuardadoEscribeLaPartidaYDevuelveElControl()
    {
        NuevoControl();
        Jugar(8, (i, ge) =>
        {
            // This adds a save point the helper builds, found later as "PuntoGuardado", and a save
            // zone given the map's GestorEscena.
            Escenas.ConstruirPuntoGuardado(new Vector3(2, 0, 6));
            Etiquetado("ActivacionGuardado", "Untagged", new Vector3(-2, 0, 6)).AddComponent<ActivacionGuardado>().ge = ge;
        });
        Canvas panel = GameObject.Find("Interfaz/CanvasGuardar").GetComponent<Canvas>();
        Transform libro = GameObject.Find("PuntoGuardado").transform;

        Entrar(libro);
        Pulsar();
        Assert.True(panel.enabled);
        Assert.True(Retenido);
        // The value is set just before saving so that the restart below can read it back.
        CP.vidaPersonaje = 63;
        // Save, then close. One frame later the panel is gone, movement is free and the action
        // buttons are back.
        Clic("Interfaz/CanvasGuardar/B_Guardar");
        Clic("Interfaz/CanvasGuardar/B_Cerrar");
        Anfitrion.Fotogramas(1);
        Assert.False(panel.enabled);
        Assert.False(Retenido);
        Assert.True(GameObject.Find("Interfaz/CanvasAccionesPj").GetComponent<Canvas>().enabled);
        Salir(libro);

        // The save zone opens the same panel.
        Anfitrion.Mensaje(GameObject.Find("ActivacionGuardado"), "OnTriggerEnter", jugador.GetComponent<Collider>());
        Assert.True(panel.enabled);

        // The next start reads what was saved.
        Anfitrion.Reiniciar(carpeta);
        ControlPersistencia otro = NuevoControl();
        Assert.Equal(1, otro.numSaves);
        Assert.Equal(new List<string> { "Escena8" }, otro.savesList);
        Assert.Equal(8, otro.numEscenaGuardado);
        Assert.Equal(63, otro.vidaPersonaje);
    }
}
