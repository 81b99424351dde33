using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

public class ManagerPuzzleEstatuas : GestorPuzzles
{
    public bool puzzleActivo;
    public Transform[] eventsCamPos;
    public ManagerPuntoEstatua[] posiciones;
    public Transform[] estatuas;
    public Vector3[] posEstatuasCorrectas;
    public Transform estatuaSecreta;
    public Transform puntoCentral;
    public Image botonInteraccion;
    public Empujar instruccionEmpujar;
    public EventosMapa eventosMapa;
    public Transform personaje;
    public Transform estatuaSeleccionada;
    public Transform targetRotation;
    public int posicionesCorrectas;
    public bool readyRotation;
    private Vector3 posTempEstatua;
    private DireccionMovEstatua[] puntosDireccion;
    public bool rotando;
    public bool mecanismoDesbloqueado;
    [SerializeField] private AudioSource audioSource;
    [SerializeField] private AudioClip[] audiosPuzzle;
    private Bocadillos interfazBocadillos;
    private Transform padreEstatuaSeleccionada;
    private int[] temporalId = new int[3];

    private void Awake()
    {
        puntosDireccion = FindObjectsOfType<DireccionMovEstatua>();
        // The array is sized by the number of spots but indexed into estatuas, so estatuas must
        // hold at least as many entries as posiciones; each slot records where that statue stood
        // when the scene loaded.
        posEstatuasCorrectas = new Vector3[posiciones.Length];
        for (int i = 0; i < posiciones.Length; i++)
        {
            posEstatuasCorrectas[i] = estatuas[i].position;
        }
        if (audioSource == null)
        {
            audioSource = GetComponent<AudioSource>();
        }
    }

    private void Start()
    {
        interfazBocadillos = FindObjectOfType<Bocadillos>();
    }

    public override void entrarPuzzle(){}

    /// <summary>
    /// A saved value of 1 at the puzzle's id means it was solved earlier, so the statues are locked
    /// in their solved pose; any other value resets them to the fixed starting layout.
    /// </summary>
    public override void comprobarPuzzle()
    {
        //Si el puzzle ya fue completado entonces se coloca la estatua a su posicion y se le da el puntero
        if(ControlPersistencia.controlPersistencia.datosMapas[temporalId[0], temporalId[1], temporalId[2]] == 1)
        {
            comprobarPuzzleCompletado();
        }
        else//En caso contrario se comprueba si el puzzle ya esta desbloqueado
        {
            //Datos guardados de que el mecanismo de las estatuas ya ha sido desbloqueado
            mecanismoDesbloqueado = ControlPersistencia.controlPersistencia.datosMapas[22,3,0]==1 ? true : false;

            //Se reestablece las estatuas a su posicion por defecto y se le coloca el puntero a la estatua mas cercana o se ajusta a sus propiedades como el angulo de rotacion
            estatuas[0].position = new Vector3(posiciones[3].posicionPunto.x, estatuas[0].position.y, posiciones[3].posicionPunto.z);
            // The starting layout is a fixed permutation: statue 0 goes to spot 3, 1 to 0, 2 to 1,
            // 3 to 4 and 4 to 2, keeping each statue's own height.
            estatuas[1].position = new Vector3(posiciones[0].posicionPunto.x, estatuas[1].position.y,posiciones[0].posicionPunto.z);
            estatuas[2].position = new Vector3(posiciones[1].posicionPunto.x, estatuas[2].position.y,posiciones[1].posicionPunto.z);
            estatuas[3].position = new Vector3(posiciones[4].posicionPunto.x, estatuas[3].position.y,posiciones[4].posicionPunto.z);
            estatuas[4].position = new Vector3(posiciones[2].posicionPunto.x,estatuas[4].position.y,posiciones[2].posicionPunto.z);
            posiciones[3].estatuaActualPunto = estatuas[0];
            posiciones[0].estatuaActualPunto = estatuas[1];
            // The statue on spot 0 keeps its x and z angles and gets a yaw of 0.275 degrees.
            posiciones[0].estatuaActualPunto.rotation = Quaternion.Euler(new Vector3(posiciones[0].estatuaActualPunto.eulerAngles.x, 0.275f, posiciones[0].estatuaActualPunto.eulerAngles.z));
            posiciones[1].estatuaActualPunto = estatuas[2];
            posiciones[4].estatuaActualPunto = estatuas[3];
            posiciones[2].estatuaActualPunto = estatuas[4];       
        }
    }
    //Guardar ID del puzzle
    public override void armandoId(int num1, int num2, int num3)
    {
        temporalId[0] = num1;
        temporalId[1] = num2;
        temporalId[2] = num3;
    }
   //Rotar o empujar una estatua
    private void Update()
    {
        //Si existe una estatua seleccionada y se presiona la tecla de empujar
        if(estatuaSeleccionada && CrossPlatformInputManager.GetButtonDown("Interaccion") && puzzleActivo)
        {
            if (mecanismoDesbloqueado)//comprueba si se puede empujar o rotar la estatua
            {
                // A spot whose estatuaActualPunto is empty converts to false, so the action only
                // proceeds when the target spot is free.
                if (targetRotation.GetComponent<ManagerPuntoEstatua>().estatuaActualPunto == false)//Comprueba si no hay otra estatua en el punto de rotacion
                {
                    if (!readyRotation)//En caso de querer rotar la estatua
                    {
                        // Ignoring the press while rotando is true keeps a second rotation
                        // coroutine from starting on the same statue.
                        if (!rotando){

                            instruccionEmpujar.accionesBoton.botonInteraccion.enabled = false;
                            eventosMapa.restringirMovimiento(true);

                            //Se define un vector solo con x y z
                            Vector3 aux = new Vector3(targetRotation.position.x, 0,targetRotation.position.z);
                            // Heights are zeroed so the facing direction stays horizontal and the
                            // statue only turns around the vertical axis.
                            Vector3 aux2 = new Vector3(estatuaSeleccionada.position.x, 0,estatuaSeleccionada.position.z);
                            Vector3 dir = aux - aux2;
                            StartCoroutine(rotarEstatua(dir));
                        }
                    }
                    else//En caso de querer empujar la estatua
                    {
                        StartCoroutine(empujarEstatua());
                    }

                }
                else
                {
                    //El punto de destino esta ocupado, reproduce un sonido de bloqueo
                    audioSource.PlayOneShot(audiosPuzzle[2]);
                }
            }
            else
            {
                //reproduce un sonido de interaccion por bloqueo y muestra un mensaje indicando que no es posible por el momento
                audioSource.PlayOneShot(audiosPuzzle[2]);
                interfazBocadillos.escribirBocadillo("Something must activate this mechanism.");
            }
        }
    }

    //Compruebo si la estatua ha apuntado a su posible objetivo
    public void checkReadyRotation()
    {
        // Ready is only set, never cleared here; empujarEstatua and completado are what reset it.
        if(targetRotation.GetComponent<ManagerPuntoEstatua>().estatuaActualPunto == false)
        {
            //Se define un vector solo con x y z
            Vector3 aux = new Vector3(targetRotation.position.x, 0, targetRotation.position.z);
            Vector3 aux2 = new Vector3(estatuaSeleccionada.position.x, 0, estatuaSeleccionada.position.z);
            Vector3 dir = aux - aux2;
            
            Quaternion target = Quaternion.LookRotation(dir);

            //Comprobamos si la estatua esta en la misma posicion rotacional target
            if (estatuaSeleccionada.rotation == target)
            {
                readyRotation = true;
            }
        }
    }

    /// <summary>
    /// Each call toggles: the first attaches the statue to the player to start pushing, the next
    /// detaches it and stops the push animation.
    /// </summary>
    private IEnumerator empujarEstatua()
    {
        //Si el personaje no esta ocupado haciendo algo mas el tambien puede empujar
        if (!instruccionEmpujar.movimientos.restringirMov)
        {
            instruccionEmpujar.startDelayPush();
        }
        if (!instruccionEmpujar.empujando)
        {
            //Detiene el personaje y lo lleva a su posicion
            instruccionEmpujar.movimientos.velocidad = 0f;
            instruccionEmpujar.empujando = true;

            //CODIGO PARA HACER LA ESTATUA SEA UN HIJO DEL PERSONAJES
            padreEstatuaSeleccionada = estatuaSeleccionada.parent;
            posTempEstatua = estatuaSeleccionada.position;            
            personaje.rotation = estatuaSeleccionada.rotation;

            // The short wait lets the player's new rotation settle before the player is placed
            // behind the statue.
            yield return new WaitForSeconds(0.1f);
            // The player is set 0.94 units behind the statue's front, then the statue is
            // re-parented and put back at its saved position so parenting does not shift it.
            personaje.position = new Vector3(posTempEstatua.x, personaje.position.y, posTempEstatua.z) - (estatuaSeleccionada.forward * 0.94f);        
            estatuaSeleccionada.parent = personaje;
            estatuaSeleccionada.position = posTempEstatua;
        }
        else
        {
            //envia el padre de la estatua para que sea posible caminar nuevamente y la animacion de empujar termina
            estatuaSeleccionada.parent = padreEstatuaSeleccionada;
            instruccionEmpujar.empujando = false;
            instruccionEmpujar.movimientos.anim.SetBool("comienzoEmpujar", false);
        }
        instruccionEmpujar.updateAnimPush();
        botonInteraccion.enabled = false;
        readyRotation = false;         
    }

    /// <summary>
    /// Turns the statue at 30 degrees per second until its yaw is within 1 degree of the target,
    /// then snaps it exactly so checkReadyRotation can match it.
    /// </summary>
    private IEnumerator rotarEstatua(Vector3 dir)
    {
        rotando = true;
        Quaternion target = Quaternion.LookRotation(dir);
        float targetEulerAnglesY = target.eulerAngles.y;

        //Sonido de la estatua al rotar
        audioSource.clip = audiosPuzzle[0];
        audioSource.loop = true;
        audioSource.Play();

        while (true)
        {
            estatuaSeleccionada.Rotate(Vector3.up, 30 * Time.deltaTime);

            //Si se ha alcanzado el angulo de rotacion buscado detiene la rotacion
            if (Mathf.Abs(Mathf.Abs(targetEulerAnglesY) - Mathf.Abs(estatuaSeleccionada.eulerAngles.y)) < 1)
            {
                estatuaSeleccionada.rotation = target;
                
                audioSource.Stop();
                audioSource.loop = false;
                audioSource.clip = null;

                //Termina de reproducir un sonido y repoduce otro indicando finalizacion
                //del giro
                audioSource.PlayOneShot(audiosPuzzle[2]);
                break;
            }
            yield return null; 
        }
        yield return new WaitForSeconds(0.2f);

        readyRotation = true;
        rotando = false;

        //Activa el boton de interaccion
        instruccionEmpujar.accionesBoton.botonInteraccion.enabled = true;
        eventosMapa.restringirMovimiento(false);
    }

   //Cuando se empuje la estatua hacia un punto de giro ya se ubica en su punto correcto y se le aplica una rotacion automatica
   //en caso de fallar el puzzle la estatua regresara a su posicion inicial con un movimiento inverso
    public IEnumerator posicionarEstatua(Vector3 posicion, BoxCollider reactivateCollider)
    {  
        //reinicia la posicion de las manos de la animacion de empujar y libera al personaje de la estatua
        StartCoroutine(empujarEstatua()); 
        reactivateCollider.enabled = true;
        //restringe el movimiento del personaje mientras se acomoda
        eventosMapa.restringirMovimiento(true);

        Vector3 posicionXY = new Vector3(posicion.x,0,posicion.z);

        //Sonido de Colocar
        audioSource.PlayOneShot(audiosPuzzle[1]);
        float rotY = estatuaSeleccionada.eulerAngles.y;
        while (true)
        {
            Vector3 estatuaPosXY = new Vector3(estatuaSeleccionada.position.x, 0, estatuaSeleccionada.position.z);
            
            // The statue is re-aimed at the target every frame, so moving along forward always
            // heads straight for the spot at 0.75 units per second.
            estatuaSeleccionada.rotation = Quaternion.LookRotation(posicionXY - estatuaPosXY);

            float distancia = (posicionXY - estatuaPosXY).sqrMagnitude;
            estatuaSeleccionada.position += estatuaSeleccionada.forward * 0.75f * Time.deltaTime;

            // sqrMagnitude is squared distance, so 0.0002 stops the statue within about 0.014
            // units before snapping it onto the spot.
            if (distancia < 0.0002f)
            {
                estatuaSeleccionada.position = new Vector3(posicion.x, estatuaSeleccionada.position.y, posicion.z);                

                // The yaw saved before moving is restored, undoing the facing imposed by the
                // approach.
                if(estatuaSeleccionada.eulerAngles.y != rotY)
                {
                    estatuaSeleccionada.eulerAngles = new Vector3(estatuaSeleccionada.eulerAngles.x,rotY, estatuaSeleccionada.eulerAngles.z);
                }

                eventosMapa.restringirMovimiento(false);
                puzzleActivo = false;
                break;
            }
        
            yield return null;
        }
    }

    //El puzzle se completo se activa el movimiento automatico hasta la posicion final
    public void completado()
    {
        readyRotation = false;
        //desactivo la interaccion de cada punto de direccion
        foreach (DireccionMovEstatua direccion in puntosDireccion)
        {
            direccion.colPunto.enabled = false;
            direccion.enabled = false;
        }

        // completado plays the solving sequence; comprobarPuzzleCompletado only restores the
        // solved pose without animation or saving.
        eventosMapa.switchEventCam(eventsCamPos[0].position, puntoCentral.position, 100f, false, false);

        //Cada posicion de la estatua rota para mirar al punto principal
        for (int i = 0; i < posiciones.Length; i++)
        {
            StartCoroutine(posiciones[i].mirarPuntoCentral());
        }      
        audioSource.clip = audiosPuzzle[3];
        audioSource.loop = true;
        audioSource.Play();
        StartCoroutine(rotarEstatuaOculta()); 
    }

    private void comprobarPuzzleCompletado()
    {
        readyRotation = false;
        foreach (DireccionMovEstatua direccion in puntosDireccion)
        {
            direccion.colPunto.enabled = false;
            direccion.enabled = false;
        }
        for(int i = 0; i < posiciones.Length; i++)
        {
            posiciones[i].establecerRotacionInicial();
        }
        // Setting z to 180 gives the secret statue the same final roll the reveal animation ends
        // at.
        estatuaSecreta.rotation = Quaternion.Euler(estatuaSecreta.rotation.eulerAngles.x, estatuaSecreta.rotation.eulerAngles.y, 180f);
    }

//El puzzle se completo y se revela una estatua secreta la cual recibe un sello
    private IEnumerator rotarEstatuaOculta()
    {
        //Deshabilita la interfaz del personaje y su escaneo
        eventosMapa.deshabilitarInterfazPj(true);
        eventosMapa.restringirMovimiento(true);

        // The 5 second wait gives the spots time to turn toward the centre before the camera moves
        // to the secret statue.
        yield return new WaitForSeconds(5f);
        audioSource.Stop();

        yield return new WaitForSeconds(1f);
        audioSource.Play();

        eventosMapa.switchEventCam(eventsCamPos[1].position, estatuaSecreta.position + Vector3.up * 1.1f, 100f, false, false);
        //rota la estatua hasta llegar a 180
        while (true)
        {
            // The turn is about the forward axis, so the loop ends when the roll (z) passes 180,
            // the pose comprobarPuzzleCompletado restores; only then is the puzzle saved as solved.
            estatuaSecreta.Rotate(Vector3.forward, 15 * Time.deltaTime);

            //termina de reproducir un sonido y repoduce otro indicando finalizacion
            //del sonido de movimiento de estatuas
            if (estatuaSecreta.eulerAngles.z > 180)
            {
                audioSource.Stop();
                audioSource.loop = false;
                audioSource.clip = null;
                audioSource.PlayOneShot(audiosPuzzle[2]);

                //almacena en los archivos de reconocimiento que el puzzle ha sido completado
                ControlPersistencia.controlPersistencia.datosMapas[temporalId[0], temporalId[1], temporalId[2]] = 1;
                break;
            }

            yield return null;
        }
        yield return new WaitForSeconds(2f);
        //Se vuelve a habilitar la interfaz del personaje y su escaneo
        eventosMapa.deshabilitarInterfazPj(false);
        eventosMapa.restringirMovimiento(false);

        // Zero positions with the last flag true hand the camera back from the event view.
        eventosMapa.switchEventCam(Vector3.zero, Vector3.zero, 10f, false, true);
        puzzleActivo = false;
    }
}
