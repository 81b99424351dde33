using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;
using Xunit;

// Jobs 6, 7, 9, 10, 11, 13 and 14: the player.
public class JugadorTests : PruebaJuego
{
    GameObject jugador;
    movAnimRbdy mov;

    /// <summary>
    /// A ControlPersistencia set up as the save file holds it (antes), then the player as scene 0
    /// holds it, with the item prefabs BaseDatosObjetos restores saved slots from (by id).
    /// </summary>
    void Preparar(Action<ControlPersistencia> antes)
    {
        ControlPersistencia cp = NuevoControl();
        antes?.Invoke(cp);
        jugador = Escenas.ConstruirJugador();
        mov = jugador.GetComponent<movAnimRbdy>();
        Anfitrion.Fotogramas(20);
    }

    static void Guardado(ControlPersistencia cp, int slot, int id, int cantidad)
    {
        cp.idInventario[slot] = id;
        cp.cantidadItemSlot[slot] = cantidad;
    }


    static string Municion() => GameObject.Find("Interfaz/CanvasAccionesPj/PanelAccionesPj/B_Disparar/TextoMunicion").GetComponent<Text>().text;
    static Image BarraVida() => GameObject.Find("Interfaz/CanvasAccionesPj/PanelAccionesPj/BarraVida").GetComponent<Image>();
    static ControlPersistencia CP => ControlPersistencia.controlPersistencia;
    static void Sonado(GameObject go, string clip) => Assert.Contains(go.GetComponent<AudioSource>().reproducidos, c => c != null && c.name == clip);

    static PointerEventData En(float x, float y) => new PointerEventData { position = new Vector2(x, y) };

    // Job 6
    [Fact]
    public void ElJoystickMueveAlPersonajeYElTecladoCuandoEstaQuieto()
    {
        Preparar(null);
        GameObject fondo = GameObject.Find("Interfaz/CanvasAccionesPj/PanelAccionesPj/PosicionJoystick");

        // The finger lands on the pad (the stick jumps under it) and drags a third of its width right.
        ExecuteEvents.Puntero(fondo, EventTriggerType.PointerDown, En(300, 200));
        ExecuteEvents.Puntero(fondo, EventTriggerType.Drag, En(340, 200));
        Anfitrion.Fotogramas(30);
        Assert.Equal(mov.velCorrer, mov.anim.GetFloat("velocidad"));
        Assert.True(Vector3.Dot(jugador.transform.forward, Vector3.right) > 0.99f);

        // A short drag walks.
        ExecuteEvents.Puntero(fondo, EventTriggerType.Drag, En(310, 200));
        Anfitrion.Fotogramas(2);
        Assert.Equal(mov.velCaminar, mov.anim.GetFloat("velocidad"));

        // Released: the stick is idle and the keyboard's axes drive the player.
        ExecuteEvents.Puntero(fondo, EventTriggerType.PointerUp, En(310, 200));
        Anfitrion.Fotogramas(2);
        Assert.Equal(0f, mov.anim.GetFloat("velocidad"));
        Anfitrion.Eje("Vertical", 0.3f);
        Anfitrion.Fotogramas(30);
        Assert.Equal(mov.velCaminar, mov.anim.GetFloat("velocidad"));
        Assert.True(Vector3.Dot(jugador.transform.forward, Vector3.forward) > 0.99f);
    }

    /// <summary>A map (GestorEscena, GestorCargaEscenas, start point, GestorAudios) in the scene now loaded.</summary>
    static GestorEscena Mapa(int indice, Action<GameObject> piezas = null)
    {
        GameObject mapa = null;
        Anfitrion.Construir(() =>
        {
            mapa = Escenas.ConstruirMapa(indice);
            piezas?.Invoke(mapa);
        });
        return mapa.GetComponent<GestorEscena>();
    }

    // Job 7
    [Fact]
    public void LaCamaraSigueMiraYSeRecentraConDobleToque()
    {
        Preparar(null);
        GestorEscena ge = Mapa(28, m => m.GetComponent<GestorEscena>().posicionInicialPersonaje.rotation = Quaternion.Euler(0, 90, 0));
        Anfitrion.Fotogramas(2);
        Transform rig = mov.camaraScript.transform;
        OrdenCamaras orden = GameObject.Find("Interfaz").GetComponent<OrdenCamaras>();

        // The map start puts the player at its start point; the rig follows it and faces its way,
        // seen through the main camera.
        Assert.Equal(new Vector3(0, 0, 4), rig.position);
        Assert.Equal(90f, rig.eulerAngles.y, 2);
        Assert.True(orden.camaraPricipal.enabled);
        Assert.False(orden.eventsCamera.enabled);

        // Dragging the look area (the "Mouse X" axis) turns the rig.
        CrossPlatformInputManager.SetAxis("Mouse X", 3);
        Anfitrion.Fotogramas(30);
        CrossPlatformInputManager.SetAxis("Mouse X", 0);
        float girado = rig.eulerAngles.y;
        Assert.True(girado > 95, "yaw " + girado);

        // A double tap on the empty screen turns it back behind the player.
        Anfitrion.Toques(new Touch { phase = TouchPhase.Began });
        Anfitrion.Fotogramas(2);
        Anfitrion.Toques();
        girado = rig.eulerAngles.y;
        Anfitrion.Fotogramas(30);
        Assert.InRange(rig.eulerAngles.y, 90f, girado - 0.5f);
        Assert.Equal(90f, mov.camaraScript.m_LookAngle, 2);

        // An event turns the camera to a point above and to its left; once it ends, the camera
        // comes back and leaves event mode.
        Transform cam = Camera.main.transform;
        mov.eventosMapa.eventoCamara(cam.position + cam.forward * 4 - cam.right * 3 + Vector3.up * 3, false);
        Anfitrion.Fotogramas(30);
        mov.eventosMapa.eventoCamara(Vector3.zero, true);
        Anfitrion.Fotogramas(60);
        Assert.False(mov.camaraScript.eventoCamara);
        // One ended before the camera turned at all also leaves event mode.
        mov.eventosMapa.eventoCamara(cam.position + cam.forward, false);
        mov.eventosMapa.eventoCamara(Vector3.zero, true);
        Anfitrion.Fotogramas(2);
        Assert.False(mov.camaraScript.eventoCamara);

        // A shot of the events camera with an eased turn, then the next map: the events camera is
        // back on the main one and stays with it.
        Anfitrion.constructorEscenas = i => Mapa(i);
        mov.eventosMapa.switchEventCam(new Vector3(0, 2, 0), new Vector3(5, 2, 0), 5, false, false);
        Anfitrion.Fotogramas(10);
        ge.gce.cargarEscenaInicial();
        Anfitrion.Fotogramas(30);
        Transform ev = orden.eventsCamera.transform;
        Assert.True(Vector3.Distance(cam.position, ev.position) < 0.01f, "at " + ev.position + " not " + cam.position);
        Assert.True(Vector3.Angle(cam.forward, ev.forward) < 1, "facing " + ev.forward + " not " + cam.forward);
    }

    // Job 9
    [Fact]
    public void LasArmasSeEquipanDesdeElInventarioYLaBallestaNoConElSegundoPersonaje()
    {
        // A save with the second character: pistol, rifle and crossbow in slots 0 to 2.
        Preparar(cp =>
        {
            cp.personajeActual = 1;
            cp.municionPolicia = 7;
            cp.municionFusil = 20;
            Guardado(cp, 0, 0, 0);
            Guardado(cp, 1, 1, 0);
            Guardado(cp, 2, 2, 0);
        });
        Image apuntar = GameObject.Find("Interfaz/CanvasAccionesPj/PanelAccionesPj/B_Apuntar").GetComponent<Image>();
        Assert.False(apuntar.enabled);

        Usar(0);
        Assert.True(mov.pistola.activeSelf);
        Assert.Equal(2, CP.armaActiva);
        Assert.Equal("7", Municion());
        Assert.True(apuntar.enabled);
        Assert.Equal("ApuntarPistola", apuntar.sprite.name);

        Usar(1);
        Assert.True(mov.fusil.activeSelf);
        Assert.False(mov.pistola.activeSelf);
        Assert.Equal(3, CP.armaActiva);
        Assert.Equal("20", Municion());
        Sonado(jugador, "CambiarArma");

        Usar(2);
        Assert.Equal("I do not have the crossbow", Bocadillo());
        Assert.False(mov.ballesta.activeSelf);
        Assert.True(mov.fusil.activeSelf);
        Assert.Equal(3, CP.armaActiva);
        // Weapons are not spent.
        Assert.Equal(2, CP.idInventario[2]);
    }

    // Job 10
    [Fact]
    public void RecargarLlenaElCargadorYElOtroTipoDeFlechaVuelveAlInventario()
    {
        Preparar(cp =>
        {
            cp.armaActiva = 2;
            cp.municionPolicia = 4;
            cp.municionFlechas = 3;
            Guardado(cp, 0, 3, 10);
            Guardado(cp, 1, 2, 0);
            Guardado(cp, 2, 6, 6);
        });
        Assert.Equal("4", Municion());

        // 8 of the 10 rounds fill the 12-round magazine.
        Usar(0);
        Assert.Equal("12", Municion());
        Assert.Equal(12, CP.municionPolicia);
        Assert.Equal(2, CP.cantidadItemSlot[0]);
        Assert.Equal("2", Slot(0).cantidadTxt.text);
        Assert.True(mov.anim.GetBool("recargarArma"));
        // A full magazine takes nothing.
        Usar(0);
        Assert.Equal(2, CP.cantidadItemSlot[0]);

        // Crossbow with 3 normal arrows; the explosive pack replaces them and they go back to the
        // inventory as a pack, into the slot the explosive pack left free.
        Usar(1);
        Assert.Equal("3", Municion());
        Usar(2);
        Assert.Equal("6", Municion());
        Assert.Equal(1, CP.flechasActivas);
        Assert.Equal(6, CP.municionFlechasExplosivas);
        Assert.Same(mov.setProyectil[1], mov.proyectil);
        Assert.True(mov.verFlechaActiva[1].activeSelf);
        Assert.Equal(5, CP.idInventario[2]);
        Assert.Equal(3, CP.cantidadItemSlot[2]);
        Assert.Equal("PackFlechas", CP.gestionSlots[2]);
        Assert.IsType<PackFlechas>(Slot(2).objeto);
        Assert.Equal("3", Slot(2).cantidadTxt.text);
    }

    // Job 11
    [Fact]
    public void UnMedicamentoCuraHasta100YNoSeGastaConLaVidaLlena()
    {
        Preparar(cp =>
        {
            cp.vidaPersonaje = 90;
            Guardado(cp, 0, 7, 2);
        });
        Anfitrion.Segundos(0.5f);
        Assert.Equal(0.72f, BarraVida().fillAmount, 3);

        Usar(0);
        Assert.Equal(100, mov.vida);
        Assert.Equal(100, CP.vidaPersonaje);
        Assert.Equal(0.8f, BarraVida().fillAmount, 3);
        Assert.Equal(Color.green, BarraVida().color);
        Assert.Equal(1, CP.cantidadItemSlot[0]);
        Assert.Equal("1", Slot(0).cantidadTxt.text);
        Sonado(jugador, "CuracionEfecto");
        Assert.True(Camera.main.transform.Find("EfectoCuracion").GetComponent<Animator>().GetBool("OnEffect"));

        Usar(0);
        Assert.Equal(1, CP.cantidadItemSlot[0]);
        Assert.Equal(100, CP.vidaPersonaje);
    }

    // Job 13
    [Fact]
    public void CambiarDePersonajeGuardaLaVidaDeCadaUno()
    {
        // The first character at 40; the second one's saved health is 100. The event is armed by
        // map 24's event 2.
        Preparar(cp =>
        {
            cp.vidaPersonaje = 40;
            cp.vidaJohn = 100;
            cp.armaActiva = 1;
            cp.datosMapas[24, 3, 2] = 1;
        });
        EventoIntercambioPj intercambio = null;
        EventoCinematicaReliquias reliquias = null;
        GestorEscena ge = Mapa(28, m =>
        {
            GameObject go = Escenas.Objeto("EventoIntercambioPj", m.transform);
            BoxCollider disparador = go.AddComponent<BoxCollider>();
            disparador.isTrigger = true;
            disparador.enabled = false;
            intercambio = go.AddComponent<EventoIntercambioPj>();
            intercambio.gce = m.GetComponent<GestorCargaEscenas>();
            Inspector(intercambio, "puerta1", Escenas.Objeto("Puerta", m.transform).AddComponent<BoxCollider>());
            m.GetComponent<GestorEscena>().eventosMapa = new GestorEventos[] { intercambio };
        });
        Anfitrion.constructorEscenas = i =>
        {
            if (i == 30)
            {
                Mapa(30, m =>
                {
                    GameObject go = Escenas.Objeto("EventoCinematicaReliquias", m.transform);
                    go.AddComponent<BoxCollider>().isTrigger = true;
                    reliquias = go.AddComponent<EventoCinematicaReliquias>();
                    reliquias.gce = m.GetComponent<GestorCargaEscenas>();
                });
            }
        };
        Anfitrion.Fotogramas(2);
        Assert.True(intercambio.disparadorEvento.enabled);
        Assert.Equal(40, mov.vida);

        // Walking in: fade, the cinematic on top, then map 30 and the second character.
        Collider capsula = jugador.GetComponent<CapsuleCollider>();
        Anfitrion.Mensaje(intercambio.gameObject, "OnTriggerEnter", capsula);
        Anfitrion.Segundos(1.6f);
        Assert.Contains("cargada 32 Escena32 (encima)", Anfitrion.registro);
        Assert.Same(ge.ga.cinematica, AudioMixerSnapshot.ultimo);
        Assert.True(mov.restringirMov);
        Anfitrion.Segundos(25, 0.1f);
        Assert.Equal(30, UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex);
        Assert.Equal(1, CP.datosMapas[28, 3, 0]);
        Anfitrion.Segundos(2);
        Assert.Equal(1, mov.pjActivo);
        Assert.Equal(1, CP.personajeActual);
        Assert.True(jugador.transform.Find("John").gameObject.activeSelf);
        Assert.False(jugador.transform.Find("Edward").gameObject.activeSelf);
        Assert.Equal(100, mov.vida);
        Assert.Equal(100, CP.vidaPersonaje);
        Assert.Equal(40, CP.vidaEdward);
        Assert.Equal(0.8f, BarraVida().fillAmount, 3);
        Assert.False(mov.restringirMov);
        // The second one has no crossbow: it is put away, in the animator too.
        Assert.False(mov.ballesta.activeSelf);
        Assert.Equal(0, mov.anim.parametros["armaActiva"]);

        // The relic cinematic (handed on by the corridor gate's) brings back the first one, at 40.
        Anfitrion.Mensaje(reliquias.gameObject, "OnTriggerEnter", capsula);
        reliquias.activarEvento();
        Anfitrion.Segundos(30, 0.1f);
        Assert.Equal(25, UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex);
        Assert.Equal(0, mov.pjActivo);
        Assert.Equal(40, mov.vida);
        Assert.Equal(100, CP.vidaJohn);
        Assert.Equal(0.32f, BarraVida().fillAmount, 3);
    }

    // Job 14: pause, the map's camera look, slow motion and the music.
    [Fact]
    public void LaPausaYLaCamaraLentaCambianElTiempoYLosEfectos()
    {
        Preparar(null);
        Camera eventos = GameObject.Find("CamaraPersonaje/CamaraEventos").GetComponent<Camera>();
        GameObject alternar = null;
        GestorEscena ge = Mapa(28, m =>
        {
            m.AddComponent<GestorAmbientacionCam>().efectosActivos = new[] { 1, 1 };
            CinematicSlowMo lenta = Escenas.Objeto("SlowMo", m.transform).AddComponent<CinematicSlowMo>();
            Inspector(lenta, "camaraEvento", eventos);
            // A timeline switches this on and off.
            alternar = Escenas.Objeto("ToggleSlowMotion", m.transform);
            alternar.SetActive(false);
            alternar.AddComponent<ToggleSlowMotion>().slowMo = lenta;
        });
        Anfitrion.Fotogramas(2);
        // The map's look: widescreen bars and the earthquake on both cameras.
        Assert.True(Camera.main.GetComponent<CameraFilterPack_TV_WideScreenHorizontal>().enabled);
        Assert.True(eventos.GetComponent<CameraFilterPack_TV_WideScreenHorizontal>().enabled);
        Assert.True(Camera.main.GetComponent<CameraFilterPack_FX_EarthQuake>().enabled);
        Assert.True(eventos.GetComponent<CameraFilterPack_FX_EarthQuake>().enabled);

        // The pause button stops time, and again lets it run.
        Clic("Interfaz/CanvasAccionesPj/PanelAccionesPj/B_Pausa");
        float t = Time.time;
        Anfitrion.Fotogramas(10);
        Assert.Equal(t, Time.time);
        Assert.True(mov.eventosMapa.pausado);
        Clic("Interfaz/CanvasAccionesPj/PanelAccionesPj/B_Pausa");
        Anfitrion.Fotogramas(1);
        Assert.True(Time.time > t);

        alternar.SetActive(true);
        Anfitrion.Segundos(3);
        Assert.InRange(Time.timeScale, 0.1f, 0.12f);
        Assert.InRange(AudioListener.volume, 0.2f, 0.35f);
        Assert.True(eventos.GetComponent<UnityStandardAssets.ImageEffects.Bloom>().bloomIntensity > 0.6f);
        alternar.SetActive(false);
        alternar.SetActive(true);
        Anfitrion.Segundos(2);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(1f, AudioListener.volume);
        Assert.Equal(0f, eventos.GetComponent<UnityStandardAssets.ImageEffects.Bloom>().bloomIntensity);

        // Switched off again while still slowing down: time and sound come back and stay.
        alternar.SetActive(false);
        alternar.SetActive(true);
        Anfitrion.Fotogramas(3);
        alternar.SetActive(false);
        alternar.SetActive(true);
        Anfitrion.Segundos(3);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(1f, AudioListener.volume);

        // Danger music, then the scene's music again: the danger track stops. Danger right after
        // the scene's music (a boss at the map's start) keeps playing.
        AudioSource[] pistas = ge.ga.GetComponentsInChildren<AudioSource>();
        ge.ga.PlayDangerMusic();
        Anfitrion.Segundos(2);
        ge.ga.PlaySceneMusic();
        Anfitrion.Segundos(3);
        Assert.True(pistas[0].isPlaying);
        Assert.False(pistas[2].isPlaying);
        ge.ga.PlaySceneMusic();
        ge.ga.PlayDangerMusic();
        Anfitrion.Segundos(3);
        Assert.True(pistas[2].isPlaying);
    }

    // Job 14: footsteps by floor and the highlight of what is near.
    [Fact]
    public void LosPasosSuenanSegunElSueloYLoCercanoSeResalta()
    {
        Preparar(null);
        GameObject suelo = null, cofre = null;
        Material normal = new Material((Shader)null), resaltado = new Material((Shader)null);
        resaltado.SetFloat("_Outline", 0.01f);
        Anfitrion.Construir(() =>
        {
            suelo = Escenas.Objeto("PasosMadera", null);
            suelo.tag = "TipoPiso";
            suelo.AddComponent<BoxCollider>().isTrigger = true;
            cofre = Escenas.Objeto("Cofre", null, new Vector3(1, 0, 1));
            cofre.AddComponent<BoxCollider>().isTrigger = true;
            ResaltarInteractuable r = cofre.AddComponent<ResaltarInteractuable>();
            r.selectedObject = cofre.AddComponent<MeshRenderer>();
            r.selectedObject.material = normal;
            r.selectedMaterial = new[] { normal, resaltado };
        });

        Anfitrion.Mensaje(jugador.transform.Find("Pies").gameObject, "OnTriggerEnter", suelo.GetComponent<Collider>());
        // The walk animation's footstep event.
        mov.sonidosScript.reproducirSonidoPasos();
        Assert.Equal("PasosMadera", jugador.GetComponent<AudioSource>().reproducidos[^1].name);

        Anfitrion.Mensaje(cofre, "OnTriggerEnter", jugador.GetComponent<Collider>());
        Renderer rend = cofre.GetComponent<MeshRenderer>();
        Assert.Same(resaltado, rend.material);
        float menor = 1;
        for (int i = 0; i < 12; i++)
        {
            Anfitrion.Fotogramas(1);
            menor = Math.Min(menor, resaltado.GetFloat("_Outline"));
        }
        Assert.True(menor < 0.001f, "outline " + menor);
        Anfitrion.Mensaje(cofre, "OnTriggerExit", jugador.GetComponent<Collider>());
        Assert.Same(normal, rend.material);
    }
}
