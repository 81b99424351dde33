using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class DragFlechas : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler {

    // Variables que no necesitan ser publicas
    //-------------------------------
    //Esta variable hara saber al gestor de condiciones que se esta moviendo una flecha.
    public static bool moviendo;
    public string dirMovimiento;
    public float touchInicioX;
    public float touchInicioY;
    public float touchFinal;
    

     /* Variables necesarias para hacer el movimiento */
    bool direcionMovimiento; // si la cartaa se movera a derecha o a izquierda
    string direccion;
    //Se hace necesario que tanto la casilla inicial como la final esten definidas
    //para efectos de movimiento
    public HuecosPuzzle huecoActual;
    public HuecosPuzzle huecoDestino;
    public float direccionX;
    public float direccionY;


    public RectTransform tranformImg; // Transform del sprlte de personaje
    public GestorCondicionesPuz gcp;
    public Camera camaraPuzzle;
    //Velocidad de movimiento de la flecha    
    private float velocidadMov;

    // Use this for initialization
    void Awake () {

        //Valores por defecto
        direcionMovimiento = false;
        moviendo = false;
        velocidadMov = 0.05f;
        tranformImg = GetComponent<RectTransform>();
        if(!gcp)
        { 
            //Accedemos al gestor de condiciones
            gcp = GameObject.FindGameObjectWithTag("Puzzle").GetComponent<GestorCondicionesPuz>();
        }       

    }
    /// <summary>
    /// The arrow moves 0.05 units per fixed step along one axis and is snapped to the target hole
    /// once it reaches or passes it.
    /// </summary>
    private void FixedUpdate()
    {      
        // Chequeos para que no crashee el juego
        if (moviendo && huecoDestino != null )
        {
           
            // Avance de en eje establecido
            tranformImg.position = new Vector3(tranformImg.position.x + direccionX, tranformImg.position.y + direccionY, tranformImg.position.z);
            //Si es movimiento hacia la derecha
            if (direcionMovimiento)
            {
                if (direccion == "derecha")
                {
                    //Llegando a la posicion del hueco destino
                    if (huecoDestino.GetComponent<RectTransform>().position.x <= tranformImg.position.x)
                    {
                        ActualizarEstadoFlecha();
                    }
                }
                else
                {
                    if(tranformImg.position.y >= huecoDestino.GetComponent<RectTransform>().position.y)
                    {
                        ActualizarEstadoFlecha();
                    }
                }


            }
            //Si la direccion es hacia la izquerda
            else
            {
                //Chequeandop si se esta yendo a la izquierda
                if (direccion == "izquierda")
                {
                    if (huecoDestino.GetComponent<RectTransform>().position.x >= tranformImg.position.x)
                    {
                        ActualizarEstadoFlecha();
                    }
                }
                else
                {                    
                    //Ya se llego al hueco destino!
                    if (tranformImg.position.y <= huecoDestino.GetComponent<RectTransform>().position.y)
                    {                        
                        ActualizarEstadoFlecha();
                    }
                }
            }

        }
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        if (!moviendo)
        {
            touchInicioX = camaraPuzzle.ScreenToWorldPoint(Input.mousePosition).x;
            touchInicioY = camaraPuzzle.ScreenToWorldPoint(Input.mousePosition).y;
        }
    }
    public void OnDrag(PointerEventData eventData)
    {
    }
    public void OnEndDrag(PointerEventData eventData)
    {

        // A multi-touch release is ignored so two-finger gestures do not move an arrow.
        if (Input.touchCount > 1)
        {
            return;
        }
        //Movimiento Lateral
        if (Mathf.Abs(camaraPuzzle.ScreenToWorldPoint(Input.mousePosition).x - touchInicioX ) > Mathf.Abs(camaraPuzzle.ScreenToWorldPoint(Input.mousePosition).y - touchInicioY))
        {
            // Izquierda
            if (touchInicioX > camaraPuzzle.ScreenToWorldPoint(Input.mousePosition).x)
            {


                // Chequeos
                if (huecoActual.izquierda && !huecoActual.hAdyacentes[2].estado)
                {
                    if (!moviendo)
                    {
                        direcionMovimiento = false;
                        direccion = "izquierda";
                        direccionX = -0.05f;
                        direccionY = 0;
                        huecoDestino = huecoActual.hAdyacentes[2];
                        moviendo = true;
                    }
                    else
                    {
                        print("me estoy moviendo espera un poco");
                    }

                }
            }
            else
            {
                //Chequeos
                if (huecoActual.derecha && !huecoActual.hAdyacentes[3].estado)
                {
                    if (!moviendo)
                    {
                        print("Moviendome a la derecha derecha");
                        direccion = "derecha";
                        direcionMovimiento = true;
                        direccionX = 0.05f;
                        direccionY = 0;
                        huecoDestino = huecoActual.hAdyacentes[3];
                        moviendo = true;
                    }
                    else
                    {
                        print("me estoy moviendo espera un poco");
                    }
                }
            }
        }
        //Si es movimiento vertical
        else
        {
            print("arriba o abajo" + (camaraPuzzle.ScreenToWorldPoint(Input.mousePosition).y - touchInicioY));
            //Si la posicion es mayor entonce se movera hacia arriba
            if (touchInicioY > camaraPuzzle.ScreenToWorldPoint(Input.mousePosition).y)
            {
                // Chequeos
                if (huecoActual.abajo && !huecoActual.hAdyacentes[1].estado)
                {
                    if (!moviendo)
                    {
                        print("Moviendome a Abajo");
                        direcionMovimiento = false;
                        direccion = "abajo";
                        direccionX = 0;
                        direccionY = -0.05f;
                        huecoDestino = huecoActual.hAdyacentes[1];
                        moviendo = true;
                    }
                    else
                    {
                        print("me estoy moviendo espera un poco");
                    }

                }
            }
            else
            {
                // Chequeos
                if (huecoActual.arriba && !huecoActual.hAdyacentes[0].estado)
                {
                    if (!moviendo)
                    {
                        print("Moviendome a Arriba");
                        direccion = "arriba";
                        direcionMovimiento = true;
                        direccionX = 0;
                        direccionY = 0.05f;
                        huecoDestino = huecoActual.hAdyacentes[0];
                        moviendo = true;
                    }
                    else
                    {
                        print("me estoy moviendo espera un poco");
                    }
                }
                else
                {
                    print("el hueco arriba esta ocupado o no se puede mover hacia arriba");
                }
            }
        }
    }
   

    //Metodo para actualizar la posicion en eje y // o en x dependiendo del caso
    public void ActualizarEstadoFlecha()
    {
        // Clearing moviendo first lets the next swipe start as soon as this arrow has settled.
        moviendo = false;
        //Para evitar el zigzag no parejo
        tranformImg.position = new Vector3(huecoDestino.GetComponent<RectTransform>().position.x, huecoDestino.GetComponent<RectTransform>().position.y, huecoDestino.GetComponent<RectTransform>().position.z); 
        // The old hole is freed before the new one is marked taken.
        huecoActual.liberarHueco();
        //Cambiar de hueco
        huecoActual = huecoDestino;
        huecoActual.estado = true;
        //Muy importante que la flecha sea nula nuevamente para nuevos movimientos
        huecoDestino = null;
        //Actualizamos estado de direccion
        huecoActual.verificarDireccion(dirMovimiento);

      
        //Cada vez que se mueve una flecha comprueba si es realizada la accion correcta
         gcp.verificarPuzzle();
    }

    /* Para empezar las flechas no necesitaban saber nada del grid o cosas parecidas, el CDP 
       se encarga de eso, de momento solo le doy posicion inicial pero no referencias de nada.*/
    public void posicionarFlecha(HuecosPuzzle huecoInicio)
    {
        Vector3 posInic = new Vector3(huecoInicio.GetComponent<RectTransform>().position.x,
                         huecoInicio.GetComponent<RectTransform>().position.y,
                         huecoInicio.GetComponent<RectTransform>().position.z); 
        tranformImg.position = posInic;
        huecoInicio.estado = true;
        huecoInicio.flechaactual = this;
        huecoActual = huecoInicio;
        huecoActual.verificarDireccion(dirMovimiento);
    }
    
}
