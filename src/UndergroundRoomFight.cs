/*
 * Runs a boss fight sequence in several stages. While the player is in the trigger, pressing
 * Interaccion fades the screen, locks movement and loads cinematic 44. After duracionEvento (46
 * s), terminarEvento1 closes the cinematic, summons the boss, opens the room's exit and turns the
 * player toward it. After a pause the enemies may attack, and checkBossStatus polls the boss's
 * health every second until it is 108 or below. That starts a second fade and cinematic 45, and
 * duracionEvento2 (12 s) later scene 54 loads and the event is saved as done.
 */
using System.Collections;
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class UndergroundRoomFight : GestorEventos
{
    private EventosMapa eventosMapa;
    private BtnInteraccionAcciones fades;
    private movAnimRbdy movimientosPj;
    private RecibirAtaquesBoss vidaBoss;
    public GestorEscena gestorEscena;
    public Transform Puerta1;

    private float duracionEvento;
    private float duracionEvento2;
    private bool puedeDispararEvento;

    private BoxCollider boxCol;

    public int[] temporalIdEvento = new int[3];

    private void Awake()
    {
        boxCol = GetComponent<BoxCollider>();
        duracionEvento = 46;
        duracionEvento2 = 12;
    }

    void Update()
    {
        // Starting the sequence also clears the flag and disables the trigger, so one press runs
        // it once.
        if (puedeDispararEvento && CrossPlatformInputManager.GetButtonDown("Interaccion"))
        {
            StartCoroutine(dispararEvento());
            puedeDispararEvento = false;
            boxCol.enabled = false;
        }
    }

    IEnumerator eventoActivo1()
    {
        yield return new WaitForSeconds(duracionEvento);
        terminarEvento1();
    }

    void OnTriggerEnter(Collider col)
    {
        if(col.CompareTag("Player"))
        {
            puedeDispararEvento = true;
            // These player components are cached here and used by every later stage.
            eventosMapa = col.GetComponent<EventosMapa>();
            fades = col.GetComponent<BtnInteraccionAcciones>();
            movimientosPj = col.GetComponent<movAnimRbdy>();
        }
    }

    void OnTriggerExit(Collider col)
    {
        if (col.CompareTag("Player"))
        {
            puedeDispararEvento = false;
        }
    }

    IEnumerator dispararEvento()
    {
        yield return new WaitForSeconds(1.5f);
        fades.fadeCArgarEscena(true, 1.5f);
        eventosMapa.restringirMovimiento(true);
        // 1.45 s is just under the 1.5 s fade, so the cinematic loads before the fade finishes.
        yield return new WaitForSeconds(1.45f);
        // The 46 s timer starts together with the cinematic, so its end comes from duracionEvento
        // rather than from the cinematic itself.
        StartCoroutine(eventoActivo1());
        gestorEscena.gce.cargarCinematica(44);
        gestorEscena.ga.accionAudioEntrarCinematica();
    }

    void terminarEvento1()
    {
        gestorEscena.ga.accionSalirCinematica();
        gestorEscena.gce.cerrarEscena("CinematicSubterraneoBoss");
        eventosMapa.offVisualComponentsCinematic(true);
        fades.fadeCArgarEscena(false, 1.2f);
        eventosMapa.restringirMovimiento(false);
        gestorEscena.invocarBoss();
        eventosMapa.moverEnemigosNoAtacar(true); //Enemigos se mueven pero no atacan al salir de la cinematica.
        eventosMapa.deshabilitarEnemigos(false);
        // Rotates on the horizontal plane only: both positions are flattened to y = 0, so the
        // player faces the door without tilting.
        movimientosPj.transf.rotation = Quaternion.LookRotation(new Vector3(Puerta1.position.x, 0, Puerta1.position.z) - new Vector3(movimientosPj.transf.position.x, 0, movimientosPj.transf.position.z));
        Puerta1.GetComponent<Puertas>().estadoPuerta = 0; //Se libera la salida del cuarto
        StartCoroutine(yieldBossAttack());
    }

    IEnumerator yieldBossAttack()
    {
        yield return new WaitForSeconds(1.2f);
        movimientosPj.camaraScript.ajusteInicialCamara();
        FindObjectOfType<InterfazDocumentos>().salirDeInterfazDocs();
        yield return new WaitForSeconds(4f);
        // The boss is looked up here, after invocarBoss was called in terminarEvento1.
        vidaBoss = FindObjectOfType<RecibirAtaquesBoss>();
        eventosMapa.moverEnemigosNoAtacar(false);
        StartCoroutine(checkBossStatus());
    }

    IEnumerator checkBossStatus()
    {
        while (true)
        {
            // Health is checked once per second, so the collapse can start up to a second after
            // health reaches 108.
            if (vidaBoss.vida <= 108)
            {
                StartCoroutine(collapseRoom());
                break;  
            }
            yield return new WaitForSeconds(1);
        }
    }

    IEnumerator collapseRoom()
    {
        fades.fadeCArgarEscena(true, 1.5f);
        yield return new WaitForSeconds(1.45f);
        eventosMapa.restringirMovimiento(true);
        eventosMapa.deshabilitarEnemigos(true);
        // If the player was aiming, aiming is cancelled and its sight, ammo text and fire button
        // are hidden before the cinematic.
        if (movimientosPj.apuntando)
        {
            movimientosPj.apuntando = false;
            movimientosPj.anim.SetBool("apuntando", false);
            movimientosPj.botonDisparar.enabled = false;
            movimientosPj.textoMunicion.enabled = false;
            movimientosPj.crossbowSight.enabled = false;
        }
        StartCoroutine(eventoActivo2());
        gestorEscena.gce.cargarCinematica(45);
        gestorEscena.ga.accionAudioEntrarCinematica();
    }

    IEnumerator eventoActivo2()
    {
        yield return new WaitForSeconds(duracionEvento2);
        StartCoroutine(terminarEvento2());
    }

    IEnumerator terminarEvento2()
    {
        gestorEscena.gce.cargarNuevaEscena(54);
        // The saved completion and iniciandoPartida are set in the same frame as the request to
        // load the new scene.
        ControlPersistencia.controlPersistencia.datosMapas[temporalIdEvento[0], temporalIdEvento[1], temporalIdEvento[2]] = 1;
        ControlPersistencia.controlPersistencia.iniciandoPartida = true;
        yield return null;
    }

    public override void activarEvento()
    {
    }

    public override void verificarEvento()
    {
    }

    public override void terminarEvento()
    {
    }

    public override void armandoEventoId(int num1, int num2, int num3)
    {
        temporalIdEvento[0] = num1;
        temporalIdEvento[1] = num2;
        temporalIdEvento[2] = num3;
    }

    public override void interaccionProyectil()
    {
    }
}
