/*
 * Switches to a cinematic scene when the player reaches the garden prisoner, and afterwards places
 * the player facing him. OnTriggerEnter disables the trigger, caches the player's EventosMapa and
 * BtnInteraccionAcciones and starts yieldActivarEvento. That coroutine fades, loads the cinematic
 * and starts the eventoActivo timer. When duracionEvento runs out, terminarEvento closes the
 * cinematic scene, places and turns the player, fades back and plays the enemies music for 15 s.
 */
using UnityEngine;

public class EventoPrisioneroJardin : GestorEventos
{
    public int[] temporalIdEvento = new int[3];
    EventosMapa personajeTemp;
    BtnInteraccionAcciones fades;
    public GestorCargaEscenas gce;
    float duracionEvento;
    public GameObject prisionero;
    public Transform pjPosition;

    void Awake()
    {
        // Fixed length of the cinematic. Added to the 1.45 s fade wait, terminarEvento runs about
        // 24.45 s after the player enters.
        duracionEvento = 23f;
        if (disparadorEvento == null)
        {
            disparadorEvento = GetComponent<BoxCollider>();
        }
        if(pjPosition == null)
        {
            pjPosition = transform.GetChild(0);
        }        
    }

    System.Collections.IEnumerator eventoActivo()
    {
        yield return new WaitForSeconds(duracionEvento);
        terminarEvento();
    }

    public override void activarEvento()
    {
        StartCoroutine(yieldActivarEvento());
    }

    public override void verificarEvento()
    {
        if (estadoEvento == 0)
        {
            disparadorEvento.enabled = true;
            // The prisoner is hidden 0.2 s after the state check, not at once; terminarEvento
            // shows him again.
            StartCoroutine(activarPrisionero());
        }
        else if (estadoEvento == 1)
        {
            disparadorEvento.enabled = false;          
        }
    }

    public override void terminarEvento()
    {
        gce.ge.ga.accionSalirCinematica();
        personajeTemp.transform.position = pjPosition.position;
        // Both positions have Y set to 0, so the player turns only about the vertical axis to face
        // the prisoner, without tilting.
        personajeTemp.transform.rotation = Quaternion.LookRotation(              
              new Vector3(prisionero.transform.position.x, 0, prisionero.transform.position.z) - new Vector3(personajeTemp.transform.position.x, 0, personajeTemp.transform.position.z));
        personajeTemp.GetComponent<movAnimRbdy>().camaraScript.ajusteInicialCamara();
        gce.cerrarEscena("CinematicGarden");
        personajeTemp.offVisualComponentsCinematic(true);
        fades.fadeCArgarEscena(false, 1.6f);
        personajeTemp.restringirMovimiento(false);
        personajeTemp.deshabilitarEnemigos(false);
        prisionero.SetActive(true);
        StartCoroutine(yieldEmemiesMusic());
        ControlPersistencia.controlPersistencia.datosMapas[temporalIdEvento[0], temporalIdEvento[1], temporalIdEvento[2]] = 1;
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

    System.Collections.IEnumerator yieldActivarEvento()
    {
        fades.fadeCArgarEscena(true, 1.5f);
        personajeTemp.restringirMovimiento(true);
        // The 1.45 s wait ends just before the 1.5 s fade started above, so the cinematic loads
        // near the end of that fade.
        yield return new WaitForSeconds(1.45f);       
        StartCoroutine(eventoActivo());
        gce.cargarCinematica(24);
        gce.ge.ga.accionAudioEntrarCinematica();
    }
    System.Collections.IEnumerator activarPrisionero()
    {
        yield return new WaitForSeconds(0.2f);
        prisionero.SetActive(false);
    }

    System.Collections.IEnumerator yieldEmemiesMusic()
    {
        gce.ge.ga.PlayEnemiesMusic();
        yield return new WaitForSeconds(15f);
        gce.ge.ga.PlaySceneMusic();
    }
    private void OnTriggerEnter(Collider objColision)
    {
        if (objColision.tag == "Player")
        {
            disparadorEvento.enabled = false;
            personajeTemp = objColision.GetComponent<EventosMapa>();
            fades = objColision.GetComponent<BtnInteraccionAcciones>();
            activarEvento();
        }
    }
}
