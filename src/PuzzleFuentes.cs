using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PuzzleFuentes : GestorPuzzles
{
    public Transform eventsCamPos;
    public Transform eventsCamLookDir;
    private AudioSource audioSource;
    private EventosMapa eventosMapa;
    private BtnInteraccionAcciones fades;
    [SerializeField]private AudioClip[] audiosPuzzle;
    [SerializeField] private ParticleSystem[] particulasAgua;
    [SerializeField] private Transform[] fuentes;
    [SerializeField] private Transform[] posicionFinalFuentes;
    [SerializeField] private Transform puente;
    [SerializeField] private Transform valvula;
    [SerializeField] private BoxCollider[] collsFuente1;
    [SerializeField] private BoxCollider[] collsFuente2;
    [SerializeField] private BoxCollider colPuente;
    [SerializeField] private AudioSource asPuente;
    public int fuentesActivas;
    private BoxCollider colValvula;
    public int[] temporalIdPuzzle = new int[3];
    private void Awake()
    {
        colValvula = GetComponent<BoxCollider>();
        audioSource = GetComponent<AudioSource>();
    }

    public override void entrarPuzzle()
    {
        StartCoroutine(activarValvula());
    }

    //Si el puzzle ya ha sido completado se acomodan las fuentes y el puente a la posicion final
    public override void comprobarPuzzle()
    {
        // puzzleActivado is inherited from GestorPuzzles; 1 marks an already solved puzzle, so the
        // fountains and bridge jump to their final positions.
        if (puzzleActivado == 1)
        {
            colValvula.enabled = false;
            colPuente.enabled = false;
            //Desabilito las partes unitivas para que nuevamente se activen con las fuentes
            posicionFinalFuentes[0].GetComponent<BoxCollider>().enabled = false;
            posicionFinalFuentes[1].GetComponent<BoxCollider>().enabled = false;
            fuentes[0].position = new Vector3(posicionFinalFuentes[0].position.x, fuentes[0].position.y, posicionFinalFuentes[0].position.z);
            fuentes[1].position = new Vector3(posicionFinalFuentes[1].position.x, fuentes[1].position.y, posicionFinalFuentes[1].position.z);
            // -0.3 is the same local x at which the bridge animation in activarValvula stops.
            puente.localPosition = new Vector3(-0.3f, puente.localPosition.y, puente.localPosition.z);
            // collsFuente2 is indexed by collsFuente1's length, so both arrays must be at least
            // that long.
            for(int i = 0; i < collsFuente1.Length; i++)
            {
                collsFuente1[i].enabled = false;
                collsFuente2[i].enabled = false;
            }       
        }
    }

    //Guarda el ID del puzzle
    public override void armandoId(int num1, int num2, int num3)
    {
        temporalIdPuzzle[0] = num1;
        temporalIdPuzzle[1] = num2;
        temporalIdPuzzle[2] = num3;
    }

    //Cuando el jugador entra se guardan sus componentes de eventos e interaccion
    private void OnTriggerEnter(Collider col)
    {
        if (col.CompareTag("Player"))
        {
           eventosMapa = col.GetComponent<EventosMapa>();
           fades = col.GetComponent<BtnInteraccionAcciones>();
        }
    }

    //Cuando se abre la valvula, todo lo demas se desactiva y la camara se pone en dos puntos, fuente y puente
    private IEnumerator activarValvula()
    {
        eventosMapa.deshabilitarInterfazPj(true);
        eventosMapa.restringirMovimiento(true);

        audioSource.PlayOneShot(audiosPuzzle[0]);
        while (true)
        {
            valvula.Rotate(Vector3.forward, 200 * Time.deltaTime);

            //Si se ha alcanzado el angulo de rotacion buscado detiene la rotacion
            if (valvula.eulerAngles.z > 250){
                break;
            }
            yield return null;
        }
        yield return new WaitForSeconds(.9f);
        valvula.rotation = Quaternion.identity;

        eventosMapa.switchEventCam(eventsCamPos.position, eventsCamLookDir.position, 0f, false, false);
        //particulas de agua
        particulasAgua[0].Play();
        particulasAgua[1].Play();

        yield return new WaitForSeconds(.9f);

        audioSource.clip = audiosPuzzle[1];
        audioSource.loop = true;
        audioSource.Play();

        yield return new WaitForSeconds(4f);

        // The bridge only opens if both detectors have counted a fountain; otherwise the water
        // plays and the sequence ends with nothing saved.
        if(fuentesActivas == 2)
        {
            asPuente.Play();
            while (true)
            {
                puente.Translate(Vector3.right * Time.deltaTime * 1f);

                if (puente.localPosition.x > -0.3f)
                {
                    asPuente.Stop();                  
                    break;
                }
                yield return null;
            }
            //Marcamos como validos los datos del puzzle en su archivo
            ControlPersistencia.controlPersistencia.datosMapas[temporalIdPuzzle[0], temporalIdPuzzle[1], temporalIdPuzzle[2]] = 1;

            colPuente.enabled = false;
            // Moving the valve trigger 100 units up takes it out of reach, so the valve cannot be
            // used again after success.
            colValvula.center = new Vector3(colValvula.center.x, colValvula.center.y + 100f, colValvula.center.z);
        }
        
        particulasAgua[0].Stop();
        particulasAgua[1].Stop();

        yield return new WaitForSeconds(.9f);

        audioSource.Stop();
        audioSource.clip = null;
        audioSource.loop = false;

        yield return new WaitForSeconds(2f);

        eventosMapa.switchEventCam(eventsCamPos.position, eventsCamLookDir.position, 0f, false, true);

        eventosMapa.deshabilitarInterfazPj(false);
        eventosMapa.restringirMovimiento(false);
    }

    //Envia un sonido de operacion satisfactoria a los detectores
    public void playSound(int index)
    {
        audioSource.PlayOneShot(audiosPuzzle[index]);
    }
}
