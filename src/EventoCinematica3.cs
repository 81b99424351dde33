/*
 * Turns entering the trigger into a cutscene followed by a boss fight. yieldActivarEvento fades
 * out, locks movement and waits 1.4 seconds. It then starts the 24.2-second timer, makes enemies
 * move without attacking, loads cinematic 5 and hides every ParedDestruida renderer.
 * terminarEvento closes the cinematic, turns the player toward lookRot, fades in, unlocks
 * movement, resets the camera, records completion, summons the boss and re-enables enemies.
 * yieldBossAttack then lets them attack 4 seconds later. Both coroutines use the player components
 * cached in OnTriggerEnter.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class EventoCinematica3 : GestorEventos
{
    public EventosMapa personajeTemp;
    private movAnimRbdy movPj;

    private float duracionEvento;


    public GestorCargaEscenas gce;


    /// <summary>
    /// The loops use Length, so whatever count the Inspector holds works, but every element must be
    /// assigned because each one is dereferenced.
    /// </summary>
    public MeshRenderer[] ParedDestruida = new MeshRenderer[12];
    [SerializeField] private Transform lookRot;


    public int[] temporalIdEvento = new int[3];

    private void Awake()
    {
        duracionEvento = 24.20f;
        if (disparadorEvento == null)
        {
            disparadorEvento = GetComponent<BoxCollider>();
        }
    }

    IEnumerator eventoActivo()
    {
        yield return new WaitForSeconds(duracionEvento);
        terminarEvento();
    }

    public override void activarEvento()
    {
        //action
        StartCoroutine(yieldActivarEvento());

    }


    public override void verificarEvento()
    {
        if (estadoEvento == 0)
        {
            disparadorEvento.enabled = true;
            // While pending, the walls are shown; the activation coroutine hides them again once
            // the cinematic is loaded.
            for (int i = 0; i < ParedDestruida.Length; i++)
            {
                ParedDestruida[i].enabled = true;
            }
        }
        else if (estadoEvento == 1)
        {
            disparadorEvento.enabled = false;

        }
    }

    public override void terminarEvento()
    {
        gce.ge.ga.accionSalirCinematica();
        gce.cerrarEscena("Cinematica2");
        personajeTemp.offVisualComponentsCinematic(true);

        // Both positions are flattened to y = 0 so the player only turns horizontally. For
        // example, player at (2, 1, 0) and lookRot at (2, 5, 4) give direction (0, 0, 4), facing
        // along +z with no tilt.
        movPj.transf.rotation = Quaternion.LookRotation(new Vector3(lookRot.position.x, 0, lookRot.position.z) - new Vector3(movPj.transf.position.x, 0, movPj.transf.position.z));
        personajeTemp.GetComponent<BtnInteraccionAcciones>().fadeCArgarEscena(false, 1.6f);


        personajeTemp.restringirMovimiento(false);

        gce.ge.movimientosPj.camaraScript.ajusteInicialCamara();
        ControlPersistencia.controlPersistencia.datosMapas[temporalIdEvento[0], temporalIdEvento[1], temporalIdEvento[2]] = 1;

        // Enemies are re-enabled in this same call, but their attacks stay held until
        // yieldBossAttack clears moverEnemigosNoAtacar after 4 seconds.
        gce.ge.invocarBoss();
        personajeTemp.deshabilitarEnemigos(false);
        // Runs on this component, so it stops if this object is disabled or destroyed before the 4
        // seconds pass.
        StartCoroutine(yieldBossAttack());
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
    private void OnTriggerEnter(Collider objColision)
    {
        if (objColision.tag == "Player")
        {
            disparadorEvento.enabled = false;
            personajeTemp = objColision.GetComponent<EventosMapa>();
            movPj = objColision.GetComponent<movAnimRbdy>();

            activarEvento();

        }
    }


    private IEnumerator yieldActivarEvento()
    {
        personajeTemp.GetComponent<BtnInteraccionAcciones>().fadeCArgarEscena(true, 1.5f);
        personajeTemp.restringirMovimiento(true);
        yield return new WaitForSeconds(1.40f);
        StartCoroutine(eventoActivo());
        personajeTemp.moverEnemigosNoAtacar(true);
        gce.cargarCinematica(5);
        gce.ge.ga.accionAudioEntrarCinematica();

        for (int i = 0; i < ParedDestruida.Length; i++)
        {
            ParedDestruida[i].enabled = false;
        }

    }

    private IEnumerator yieldBossAttack()
    {
        yield return new WaitForSeconds(4f);
        personajeTemp.moverEnemigosNoAtacar(false);
    }
}
