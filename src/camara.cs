using System;
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

/// <summary>
/// Rig that snaps to m_Target each LateUpdate, then runs one of three modes (free look, aiming,
/// event framing), then pulls the camera in front of walls.
/// </summary>
public class camara : MonoBehaviour
{
    public Transform m_Target;                // Target to follow
    [Range(0f, 10f)] [SerializeField] private float m_TurnSpeed = 1.5f;   // How fast the rig will rotate from user input.
    [SerializeField] private float TurnSpeedAp;
    [SerializeField] private float m_TurnSmoothing = 0.1f;                // How much smoothing to apply to the turn input, to reduce mouse-turn jerkiness
    [SerializeField] private float m_TiltMax = 75f;                       // The maximum value of the x axis rotation of the pivot.
    [SerializeField] private float m_TiltMin = 45f;                       // The minimum value of the x axis rotation of the pivot.
    public float m_LookAngle;
    public float LookAngleAp;                  // The relative y axis rotation of the pivot.
    public float m_TiltAngle;                    // The relative x axis rotation of the pivot.

    private Vector3 m_PivotEulers;               //Los grados de rotacion del pivote
    public Quaternion m_PivotTargetRot;           //Rotacion a la que debe llegar el pivote
    public Quaternion m_TransformTargetRot;       //Rotacion a la que debe llegar transform
    public float posApuntarPivoteY;
    private float posInicialPivoteY;



    [SerializeField] private Transform m_Cam;                  // Transform of the Main Camera
    [SerializeField] private Transform m_Pivot;                    // Transform of the camera's pivot point, the point at which the camera pivots around
    [SerializeField] private Transform collisionPivot;     //Punto donde se generan los rayos de evalua la colision de la camara
    private Transform tr;                      //Transform antiguo...
    private Camera fieldCam;                    //Componente camara
    private bool alFrente;                    //Variable para cerrar el movimiento de la camara cuando se abandona la funcionalidad de apuntado
    //********Valores asignados desde la inspector de Apuntando***********
    public movAnimRbdy movimientos;
    public joy joystick;
    private bool one_click;      //Para reconocer el doble toque en el area no interactiva de la camara y mirar al frente
    private bool timer_running;   //Timer para calcular el doble toque en la camar
    private float delay = 0.2f;  //Espera entre toques
    private float timer_for_double_click;
    public bool eventoCamara;
    private bool ejecutandoEventoCam;
    private Vector3 posicionEvento;

    private Ray pivotRay;
    private RaycastHit hit;
    private float hitDistance;
    private Vector3 startPosCam;
    private int layerMask;

    private void Awake()
    {
        // Captured once. Their y and z go into every pivot target rotation, so only tilt ever
        // changes on the pivot.
        m_PivotEulers = m_Pivot.rotation.eulerAngles;

        m_PivotTargetRot = m_Pivot.transform.localRotation;
        m_TransformTargetRot = transform.localRotation;
        fieldCam = m_Cam.GetComponent<Camera>();
        joystick = FindObjectOfType<joy>();
        tr = GetComponent<Transform>();
        posInicialPivoteY = m_Pivot.localPosition.y;
        //Se reocnoce el Pivote de las colisiones, si no se ha introducido en el editor, el pivote será el hijo de la camara.
        if (collisionPivot == null)
        {
          // Falls back to the rig's second child, so the rig needs at least two children when this
          // field is empty.
          collisionPivot = tr.GetChild(1);
        }
    }

    private void Start()
    {
        // Ray length is the starting camera-to-pivot distance plus 0.02, so it reaches just past
        // the resting camera. Example: 3 units apart gives a 3.02 ray.
        hitDistance = Vector3.Distance(m_Cam.position,collisionPivot.position)+0.02f;
        startPosCam = m_Cam.localPosition; //Guarda la posicion inicial de la cámara
        layerMask = 1 << 14; //Selecciona la capa 14 ( NoCollCam )
        // Inverting gives a mask of every layer except 14, so colliders on that layer never push
        // the camera.
        layerMask = ~layerMask; //Se coge si se usa ! para

    }

    private void LateUpdate()
    {
        // The rig moves to the target first so every mode works from this frame's position.
        FollowTarget(Time.deltaTime);
        //Variaciones del movimiento de la camara si el personaje está en modo de combate (exclusivo para cuando se apunta).
        if (!eventoCamara)
        {
            if (movimientos.apuntando)
            {
                camApuntando();
            }
            else
            {
                camNormal();
            }
        }
        else {
            camaraEvento();
        }
        // Collision runs last so it corrects whatever position the active mode left.
        collisionCamera();
    }

    void FollowTarget(float deltaTime)
    {
        if (transform.position != m_Target.position)
        {
            transform.position = m_Target.position;
        }
    }

    /// <summary>
    /// Rige el comportamiento de la camara cuando no debe apuntar
    /// </summary>
    private void camNormal()
    {
        // Mouse input here is not scaled by deltaTime, so without this return, motion during a
        // pause would still build up in the angles.
        if (Time.timeScale < float.Epsilon)
            return;

        //Establece el zoom por defecto que generalmente es 60
        if (fieldCam.fieldOfView != 60)
        {
            // Lerp only approaches 60, so the snap below ends it. Example: at deltaTime 0.02 the
            // factor is 0.1, so 40 becomes 42 on the first frame.
            fieldCam.fieldOfView = Mathf.Lerp(fieldCam.fieldOfView, 60, Time.deltaTime * 5);
            if (fieldCam.fieldOfView > 59.9)
            {
                fieldCam.fieldOfView = 60;
            }
        }
        // alFrente true means aiming was active. This runs once on leaving aim and turns the
        // camera to face the way the character does.
        if (alFrente)
        {
            m_TiltAngle = 0;    //Baja el mira arriba abajo al frente del personaje
            m_LookAngle = m_Target.eulerAngles.y; //Iguala la rotacion de la camara a la mirada del personaje
            LookAngleAp = 0;     //Vuelve al 0 la variacion del control para apuntando
            m_TransformTargetRot = Quaternion.Euler(0, 0, 0); //Anula posibles actualizaciones de la rotacion de la pivote
            // Smoothing is 4 in free look and 2 in aim. A value of zero or less makes rotations
            // jump instantly.
            m_TurnSmoothing = 4;  //Ajusta la velocidad de ajuste de rotacion a continuacio de la variable
            alFrente = false;     //Para saber que ya ha cambiado de modo
        }
        // The target is 0.001 below the rest height so the lerp crosses the test and stops. This
        // is skipped while an event controls the pivot.
        if (m_Pivot.localPosition.y > posInicialPivoteY && !ejecutandoEventoCam)
        {
            Vector3 newPosPivotY = new Vector3(m_Pivot.localPosition.x, posInicialPivoteY - 0.001f, m_Pivot.localPosition.z);
            m_Pivot.localPosition = Vector3.Lerp(m_Pivot.localPosition, newPosPivotY, Time.deltaTime * 6);
        }

        //Control del mouse para movil o pc
        float x = CrossPlatformInputManager.GetAxis("Mouse X");
        float y = CrossPlatformInputManager.GetAxis("Mouse Y");

        //Ajustes de los angulos de rotación de acuerdo a la variacion de los controles y el tiempo
        m_LookAngle += x * m_TurnSpeed;
        m_TransformTargetRot = Quaternion.Euler(0f, m_LookAngle, 0f);
        m_TiltAngle -= y * m_TurnSpeed;
        // Range is -m_TiltMin to m_TiltMax, so the min field holds a positive size. The defaults
        // give -45 to 75.
        m_TiltAngle = Mathf.Clamp(m_TiltAngle, -m_TiltMin, m_TiltMax);
        m_PivotTargetRot = Quaternion.Euler(m_TiltAngle, m_PivotEulers.y, m_PivotEulers.z);

        //Se ajustan las rotaciones si el caso estima rotacion suave.
        if (m_TurnSmoothing > 0)
        {
            // The factor is smoothing times deltaTime, e.g. 4*0.02 = 0.08 of the remaining angle
            // per frame.
            m_Pivot.localRotation = Quaternion.Slerp(m_Pivot.localRotation, m_PivotTargetRot, m_TurnSmoothing * Time.deltaTime);
            tr.localRotation = Quaternion.Slerp(tr.localRotation, m_TransformTargetRot, m_TurnSmoothing * Time.deltaTime);
        }
        else
            //El else para activar la camara a sucio y plano
        {
            m_Pivot.localRotation = m_PivotTargetRot;
            tr.localRotation = m_TransformTargetRot;
        }

        //Parte para la posiion normal cuando hay doble toque en el area vacia de la pantalla
        if (Input.touchCount > 0)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                if (!one_click)
                {
                    one_click = true;
                    timer_for_double_click = Time.time;

                }
                else
                {
                    one_click = false;
                    //Donde sucede el cambio mas evidente
                    m_TiltAngle = 0;    //Baja el mira arriba abajo
                    m_LookAngle = m_Target.eulerAngles.y; //Iguala la rotacion

                }
            }
        }
        //Cuando se supera el tiempo que dura el evento de espera entre toques, vuelve a estar libre para calcular nuevos toques ;)
        if (one_click && Time.time - timer_for_double_click > delay)
        {
            one_click = false;
        }
    }

    /// <summary>
    /// Rige el comportamiento de la camara cuando personaje apunta
    /// </summary>
    private void camApuntando()
    {
        if (Time.timeScale < float.Epsilon)
            return;

        //Control para movil y pc, opcion para cuando se apunta
        float y = joystick.Vertical();
        float x = joystick.Horizontal();

        // Runs once on entering aim. alFrente stays true until camNormal clears it.
        if (!alFrente)//Si viene de modo de juego libre (al frente = false) iguala y ajushta variables necesarias
        {
            m_TiltAngle = 0;         //Que la camara mire al frente
            m_TurnSmoothing = 2;     //Que la camara sea suave.
            alFrente = true;          //Evita que vuelva a entrar
        }
        // Mirrors the rest case: the target is 0.001 above the aiming height so the lerp stops
        // once it passes.
        if (m_Pivot.localPosition.y < posApuntarPivoteY && !ejecutandoEventoCam)
        {
            Vector3 newPosPivotY = new Vector3(m_Pivot.localPosition.x, posApuntarPivoteY + 0.001f, m_Pivot.localPosition.z);
            m_Pivot.localPosition = Vector3.Lerp(m_Pivot.localPosition, newPosPivotY, Time.deltaTime * 6);
        }
        //Establece el zoom de apuntado en 40
        if (fieldCam.fieldOfView != 40)
        {
            fieldCam.fieldOfView = Mathf.Lerp(fieldCam.fieldOfView, 40, Time.deltaTime * 5);
            if (fieldCam.fieldOfView < 40.1f)
            {
                fieldCam.fieldOfView = 40;
            }
        }
        //Ajustes de la variacion de rotacion para el control pc o movil
        LookAngleAp += x * TurnSpeedAp * Time.deltaTime;
        LookAngleAp = Mathf.Clamp(LookAngleAp, -45f, 45f);
        m_TransformTargetRot = Quaternion.Euler(0f, LookAngleAp + m_Target.rotation.eulerAngles.y, 0f);
        m_TiltAngle -= y * TurnSpeedAp * Time.deltaTime;
        m_TiltAngle = Mathf.Clamp(m_TiltAngle, -36f, 36f);
        m_PivotTargetRot = Quaternion.Euler(m_TiltAngle, m_PivotEulers.y, m_PivotEulers.z);

        //Ajustes de las rotaciones de acuerdo a si es suave o no la rotacion
        if (m_TurnSmoothing > 0)
        {
            m_Pivot.localRotation = Quaternion.Slerp(m_Pivot.localRotation, m_PivotTargetRot, m_TurnSmoothing * Time.deltaTime);
            tr.localRotation = Quaternion.Slerp(tr.localRotation, m_TransformTargetRot, m_TurnSmoothing * Time.deltaTime);
        }
        else
        {
            m_Pivot.localRotation = m_PivotTargetRot;
            tr.localRotation = m_TransformTargetRot;
        }
    }

    /// <summary>
    /// Este método se emplea cuando se cambia el personaje para predeterminar las rotaciones de la camara según la
    /// rotación del personaje.
    /// </summary>
    public void ajusteInicialCamara()
    {
        // Sets rotations without smoothing so a character switch does not sweep the camera.
        // LookAngleAp is left as it is.
        m_TiltAngle = 0;    //Baja el mira arriba abajo
        m_LookAngle = m_Target.eulerAngles.y; //Iguala la rotacion
        m_TransformTargetRot = Quaternion.Euler(0f, m_LookAngle, 0f);
        m_PivotTargetRot = Quaternion.Euler(m_TiltAngle, m_PivotEulers.y, m_PivotEulers.z);
        m_Pivot.localRotation = m_PivotTargetRot;
        tr.localRotation = m_TransformTargetRot;
    }

    /// <summary>
    /// Gestor que manipula la camara cuando se ejecuta un evento que usa la camara.
    /// </summary>
    private void camaraEvento()
    {
        // While the event runs, the camera itself turns toward posicionEvento. Once it ends, the
        // else branch restores the camera and only then clears eventoCamara.
        if (ejecutandoEventoCam)
        {
            Quaternion eventLookTarget = Quaternion.LookRotation(posicionEvento - m_Cam.position);

            // Alive: the pivot jumps to height 2.6 and the view narrows fast to 30. Dead: the
            // camera turns slowly and the view widens slowly to 140.
            if (!movimientos.muerto)
            {
                m_Pivot.localPosition = new Vector3(m_Pivot.localPosition.x, 2.60f, m_Pivot.localPosition.z);
                m_Cam.rotation = Quaternion.Slerp(m_Cam.rotation, eventLookTarget, 10 * Time.deltaTime);
                //Establece el zoom del evento en 30
                if (fieldCam.fieldOfView != 30)
                {
                    fieldCam.fieldOfView = Mathf.Lerp(fieldCam.fieldOfView, 30, Time.deltaTime * 10);
                    if (fieldCam.fieldOfView < 30.1f)
                    {
                        fieldCam.fieldOfView = 30;
                    }
                }
            }
            else
            {
                m_Cam.rotation = Quaternion.Slerp(m_Cam.rotation, eventLookTarget, Time.deltaTime);
                if (fieldCam.fieldOfView != 140)
                {
                    fieldCam.fieldOfView = Mathf.Lerp(fieldCam.fieldOfView, 140, Time.deltaTime * 0.5f);
                    if (fieldCam.fieldOfView > 139.9f)
                    {
                        fieldCam.fieldOfView = 140f;
                    }
                }
            }

        } else {
            // Pivot height is forced to 1.6 here, independent of posInicialPivoteY.
            if (m_Pivot.localPosition.y != 1.6f)
            {
                m_Pivot.localPosition = new Vector3(m_Pivot.localPosition.x, 1.6f, m_Pivot.localPosition.z);
            }
            if (m_Cam.localEulerAngles != Vector3.zero)
            {
                if (fieldCam.fieldOfView != 60)
                {
                    fieldCam.fieldOfView = Mathf.Lerp(fieldCam.fieldOfView, 60, Time.deltaTime * 10);
                    if (fieldCam.fieldOfView > 59.9)
                    {
                        fieldCam.fieldOfView = 60;
                    }
                }
                m_Cam.localRotation = Quaternion.Slerp(m_Cam.localRotation, Quaternion.identity, 10 * Time.deltaTime);
                // Angles read from 0 to 360, so a slight negative turn shows near 360; DeltaAngle
                // reads it as the small turn it is. Only when both x and y are within 20 of zero
                // does the camera snap to zero and normal modes resume.
                if (Mathf.Abs(Mathf.DeltaAngle(0, m_Cam.localEulerAngles.x)) < 20)
                {
                    if (Mathf.Abs(Mathf.DeltaAngle(0, m_Cam.localEulerAngles.y)) < 20)
                    {
                        m_Cam.localEulerAngles = Vector3.zero;
                        eventoCamara = false;
                    }
                }
            }
            else
            {
                // Already back at zero (the event ended before the camera turned).
                eventoCamara = false;
            }
        }
    }

    /// <summary>
    /// Macro método que provee las variables necesarias para ejecutar un evento que use la camara.
    /// </summary>
    /// <param name="posEvento"> Es la posicion hacia donde debe mirar la camara</param>
    /// <param name="finalizarEvento">Booleano que finalizar el evento de camara</param>
    public void administrarEventoCam( Vector3 posEvento, bool finalizarEvento) {
        // The first call starts an event at posEvento. Later calls either end it (finalizarEvento)
        // or change its target. eventoCamara clears only in camaraEvento, once the camera is back.
        if (!eventoCamara)
        {
            posicionEvento = posEvento;
            eventoCamara = true;
            ejecutandoEventoCam = true;
        }
        else if (finalizarEvento)
        {
            ejecutandoEventoCam = false;
        }
        else
        {
            posicionEvento = posEvento;
        }

    }

    /// <summary>
    /// Gestiona las colisiones de la camara para que nunca esté atrapada dentro de un escenario
    /// </summary>

    private void collisionCamera() {
        pivotRay.origin = collisionPivot.position;
        pivotRay.direction = m_Cam.position- collisionPivot.position;
        Debug.DrawRay(pivotRay.origin, pivotRay.direction, Color.yellow);
            // Triggers are ignored, so a solid hit within hitDistance places the camera on the hit
            // point, even with a trigger in front of it.
            if (Physics.Raycast(pivotRay, out hit, hitDistance, layerMask, QueryTriggerInteraction.Ignore))
            {
                if (hit.collider.isTrigger == false) {
                    Debug.DrawRay(pivotRay.origin, pivotRay.direction * hit.distance, Color.red);
                    m_Cam.position = hit.point;
            }
            }
            else
            {
            // With no hit, the camera returns to its starting offset at once, with no easing.
            if (m_Cam.localPosition != startPosCam) {
                m_Cam.localPosition = startPosCam;
            }
            }
    }
   
}
