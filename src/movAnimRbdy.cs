using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityStandardAssets.CrossPlatformInput;

/// <summary>
/// Drives the player: camera-relative movement, pushing, aiming with enemy snap, firing, and
/// syncing ammo, weapon and health with ControlPersistencia.
/// </summary>
public class movAnimRbdy : MonoBehaviour
{
	//Variables para obtener animator y rigidbody del personaje
	public Animator anim;
	public Rigidbody rbody;
	public CapsuleCollider capsCol;
	public Transform transf;
	public sonidos sonidosScript;
	public EventosMapa eventosMapa;
	//Referencia al objeto visual del personaje
	[SerializeField] SkinnedMeshRenderer[] refereciaVisual;
	//Referencia al objeto de la sombra
	[SerializeField] MeshRenderer meshSombra;
	//Referencia a la linterna del personaje
	public GameObject linterna;
	public GameObject luzLinterna;
	public GameObject ballesta;
	public GameObject pistola;
	public GameObject fusil;
	[SerializeField] GameObject efectoDisparoPistola;
	[SerializeField] GameObject efectoDisparoFusil;
	//Variable para almacenar el pj actual
	public int pjActivo;
	//Variable para almacenar el arma actualmente seleccionada
	//0.- Genérica 1.- Ballesta 2.- Pistola 3.- rifle de asalto
	public int armaActiva;
	//Variable para almacenar el tipo de flechas actualmente activo
	public int flechasActivas;
	public GameObject[] verFlechaActiva;
	public GameObject flechaMano;
	//Referencia a objetos para el proveedor de la municion del rifle
	[SerializeField] GameObject proveedorFusil;
	[SerializeField] GameObject proveedorFusilMano;
	[SerializeField] GameObject proveedorFusilInstancia;
	public GestorEscena ge;
	//Referencia a la camara para el input
	public camara camaraScript;
	public Transform cam;
	Vector3 camForward;
	Vector3 direccion;
	public Camera camaraPrincipal;
	//Variables para vida y municion
	public int vida;
	public int municion;
	public int municionPolicia;
	public int municionFusil;
	public int municionFlechas;
	public int municionFlechasExplosivas;
	//Variables relacionadas con la velocidad
	public float velocidad;
	public float velCorrer;
	public float velCaminar;
	public float velEmpujar;
	//Bandera para indicar reaccion a ataque
	public bool atkReaccion;
	//Bandera para indicar que se apunta con el arma
	public bool apuntando;
	//Variables relacionadas con rotacion de hueso spine
	public Transform hueso;
	public float rotHuesoX;
	public float rotHuesoY;
	private Quaternion saveRot;
	bool alFrente;
	//Variable del proyectil
	public Flechas proyectil;
	//Array de proyectiles para las distintas armas
	//0.- Flecha 1.- Flecha explosiva 2.- Bala Pistola 3.- Bala Rifle de Asalto
	public Flechas[] setProyectil;
	//Variables para disparar
	[SerializeField] Transform origenDisparador;
	[SerializeField] Transform[] direccionDisparo;
	[SerializeField] LayerMask layerMask;
	bool disparar;
	bool mantenerDisparar;
	int puedeDisparar;
	bool lockFire;
	//UI de diparar y apuntar
	public UnityEngine.UI.Image botonDisparar;
	public UnityEngine.UI.Image botonApuntar;
	public Sprite[] iconoBotonDisparar;
	public Sprite[] iconoBotonApuntar;
	//UI de mira de la ballesta
	public UnityEngine.UI.Image crossbowSight;
	//Texto de munición de la UI
	public UnityEngine.UI.Text textoMunicion;
	//Referencia a la interfaz virtual del joystick
	public joy joystick;
	public Empujar emp;
	//Variable para comprobar si la animación está muerto
	public bool muerto;
	public bool restringirMov;
	public bool pausarEnemigos;
	public bool estadoCaminarEnemigos;
	public bool restringirAcciones;
	float gravedadGlobal;
	//Bandera para cambiar el arma desde un inicio
	bool banderaInicio;
	public Vector3 posicionAtrapado;

	void Start ()
	{
		if (anim == null) {
			anim = GetComponent <Animator> ();
		}
		if (rbody == null) {
			rbody = GetComponent <Rigidbody> ();
		}
		if (capsCol == null) {
			capsCol = GetComponent <CapsuleCollider> ();
		}
		if (transf == null) {
			transf = GetComponent <Transform> ();
		}
		if (sonidosScript == null) {
			sonidosScript = GetComponent <sonidos> ();
		}
		if (eventosMapa == null) {
			eventosMapa = GetComponent<EventosMapa> ();
		}
		if (emp == null) {
			emp = gameObject.GetComponent <Empujar> ();
		}
		// Indexes 0 and 1 are used as the two characters in setPj and setInvisible, so the array
		// needs at least two entries.
		if (refereciaVisual [0] == null) {
			refereciaVisual = transf.GetComponentsInChildren <SkinnedMeshRenderer> ();
		}
		if (meshSombra == null) {
			// Relies on the shadow mesh being the fifth child of this transform.
			meshSombra = transf.GetChild (4).GetComponent <MeshRenderer> ();
		}
		if (efectoDisparoPistola == null) {
			efectoDisparoPistola = pistola.transform.GetChild (0).gameObject;
		}
		efectoDisparoPistola.SetActive (false);
		if (efectoDisparoFusil == null) {
			efectoDisparoFusil = fusil.transform.GetChild (0).gameObject;
		}
		efectoDisparoFusil.SetActive (false);
		if (camaraScript == null) {
			camaraScript = FindObjectOfType <camara> ();
		}
		camaraScript.m_Target = transf;
		camaraScript.movimientos = this;
		cam = camaraScript.transform;
		if (camaraPrincipal == null) {
			camaraPrincipal = cam.GetComponentInChildren <Camera> ();
		}
		if (joystick == null) {
			joystick = FindObjectOfType <joy> ();
		}
		if (botonDisparar == null) {
			botonDisparar = GameObject.Find ("/Interfaz/CanvasAccionesPj/PanelAccionesPj/B_Disparar").GetComponent <UnityEngine.UI.Image> ();
		}
		if (textoMunicion == null) {
			textoMunicion = botonDisparar.GetComponentInChildren <UnityEngine.UI.Text> ();
		}
		if (crossbowSight == null) {
			crossbowSight = botonDisparar.transform.parent.Find ("Img_CrossbowSight").GetComponent <UnityEngine.UI.Image> ();
		}

		botonDisparar.enabled = false;
		textoMunicion.enabled = false;
		crossbowSight.enabled = false;

		// Must run before LateUpdate touches the bone; hueso has to be assigned in the inspector.
		saveRot = hueso.localRotation;

		// Cached once so FixedUpdate can double gravity without reading Physics.gravity each step.
		gravedadGlobal = Physics.gravity.y;

		if (sonidosScript.movimientos == null) {
			sonidosScript.movimientos = this;
		}

		flechasActivas = ControlPersistencia.controlPersistencia.flechasActivas;
		armaActiva = ControlPersistencia.controlPersistencia.armaActiva;
		// Runs while banderaInicio is still false, so no health swap, bar reset or weapon sound
		// happens on load.
		setPj (ControlPersistencia.controlPersistencia.personajeActual);

		if (armaActiva == 0) {
			ballesta.SetActive (false);
			pistola.SetActive (false);
			fusil.SetActive (false);
			botonApuntar.enabled = false;
			anim.SetInteger ("armaActiva", armaActiva);
		} else {
			// Also runs before banderaInicio is set, so the change-weapon sound stays silent at
			// start.
			switchWeapon (armaActiva);
		}

		vida = ControlPersistencia.controlPersistencia.vidaPersonaje;

		// From here on setPj swaps saved health and switchWeapon plays its sound.
		banderaInicio = true;
	}

	void FixedUpdate ()
	{

		//Fuerza para aumentar gravedad
		Vector3 grav = Vector3.up * gravedadGlobal * 2f;
		rbody.AddForce (grav, ForceMode.Acceleration);
		//Input del joystick virtual.
		float h = joystick.Horizontal ();
		float v = joystick.Vertical ();
		if (Input.GetKey (KeyCode.LeftShift)) {
			// Dividing by 2.1 keeps full stick deflection under the 0.5 run threshold, forcing a
			// walk.
			h = h / 2.1f;
			v = v / 2.1f;
		}
		//Si el personaje no se muere, ni se encuentra interactuando
		if (!apuntando && !emp.empujando && !muerto && !restringirMov) {
			//Movemos el personaje
			movimiento (v, h);
		}
		if (emp.empujando && !muerto && !restringirMov) {
			movEmpujando (v);
		}

		//Declaramos una variable para la velocidad del blend tree
		float anTransTime = 0;
		//Si el personaje se mueve usamos una velocidad
		if (velocidad > 0) {
			// Short damping when moving and longer when stopping, so the blend tree eases out of
			// motion.
			anTransTime = 0.1f;
		} else {
			anTransTime = 0.3f;
		}
		//Introducimos el valor velocidad en el Animator Controller
		anim.SetFloat ("velocidad", velocidad, anTransTime, Time.deltaTime);
	}

	void Update ()
	{
		if (!emp.empujando && !muerto && !restringirMov) {
            //InputDISPAROAPUNTAR
			if (CrossPlatformInputManager.GetButtonDown ("Apuntar")) {
				if (!apuntando) {
					apuntando = true;
					botonDisparar.enabled = true;
					textoMunicion.enabled = true;
					crossbowSight.enabled = true;
					// Sent on entering aim so the animator knows whether there is ammo to fire.
					anim.SetInteger ("ammo", municion);
					if (armaActiva == 1) {
						sonidosScript.reproducirSonido ("ApuntarBallesta");
					}
					velocidad = 0;
					// Horizontal velocity is cut but vertical is kept so the character still
					// falls.
					rbody.velocity = new Vector3 (0, rbody.velocity.y, 0);
				} else {
					apuntando = false;
					botonDisparar.enabled = false;
					textoMunicion.enabled = false;
					crossbowSight.enabled = false;
				}
				anim.SetBool ("apuntando", apuntando);
			}

			// With no ammo the fire flags are not refreshed, so disparar keeps its last value;
			// only held-fire is cleared.
			if (municion > 0) {
				disparar = CrossPlatformInputManager.GetButtonDown ("Disparar");
				anim.SetBool ("disparar", disparar);

				mantenerDisparar = CrossPlatformInputManager.GetButton ("Disparar");
				anim.SetBool ("mantenerDisparar", mantenerDisparar);
			} else {
				anim.SetBool ("mantenerDisparar", false);
				if (CrossPlatformInputManager.GetButtonDown ("Disparar")) {
					sonidosScript.reproducirSonido ("SinFlechas");
				}
			}
		}
	}

	void LateUpdate ()
	{
		if (apuntando) {
			movimientoApuntarArco ();
		} else if (!alFrente) {
			rotHuesoX = 0;
			rotHuesoY = 0;
			saveRot = Quaternion.Euler (0, 0, 0);
			alFrente = true;
		}
	}

	void movimiento (float v, float h)
	{


		//Si el personaje no tiene una animación de ataque, modificamos su velocidad y la dirección del input
		if (!atkReaccion) {
			//Si no hay movimiento consideramos al personaje quieto.
			if (v == 0 && h == 0) {
				// A value of exactly 0.5 on the larger axis matches neither walk nor run, so
				// velocidad keeps its previous value.
				velocidad *= 0;
				//Si el personaje tiene poco movimiento consideramos que va caminando.
			} else if (Mathf.Abs (v) < 0.5f && Mathf.Abs (h) < .5f) {
				velocidad = velCaminar;
				//Si el personaje tiene más movimiento consideramos que va corriendo.

			} else if (Mathf.Abs (v) > 0.5f || Mathf.Abs (h) > .5f) {
				velocidad = velCorrer;
			}

			if (v != 0 || h != 0) {
				rotar (v, h);
			}
			//Si el personaje tiene una animación de ataque, no tenemos velocidad ni entrada de input
		} else {
			velocidad *= 0;
			rbody.velocity = new Vector3 (0, rbody.velocity.y, 0);
		}
	}

	void rotar (float v, float h)
	{
		// Flattened to the ground plane so camera pitch does not tilt the walking direction.
		camForward = Vector3.Scale (cam.forward, new Vector3 (1, 0, 1)).normalized;
		direccion = v * camForward + h * cam.right;				

		Quaternion dirQuater = Quaternion.LookRotation (direccion, Vector3.up);
		// Lerp by 10*deltaTime turns the body gradually, about a sixth of the way per 60 Hz step.
		Quaternion targetRot = Quaternion.Lerp (rbody.rotation, dirQuater, 10f * Time.deltaTime);

		rbody.MoveRotation (targetRot);
	}

	void OnAnimatorMove ()
	{
		//Si el juego se encuentra pausado o el deltatime es 0, salimos
		if (eventosMapa.pausado || Time.deltaTime == 0) {
			return;
		}

		// Pushing moves the body with MovePosition in movEmpujando, so root motion must not also
		// set velocity.
		if (emp.empujando) {
			return;
		}

		// Root-motion displacement turned into a velocity and boosted by 1.3; vertical speed is
		// kept from physics.
		Vector3 v = (anim.deltaPosition * 1.3f) / Time.deltaTime;
		v.y = rbody.velocity.y;
		rbody.velocity = v;
	}

	//Si el personaje se encuentra empujando.
	void movEmpujando (float v)
	{
		if (v > 0) {
			velocidad = velEmpujar;
			Vector3 dirEmpuje = transf.forward;
			// Only forward input pushes; back or sideways input just stops the push animation.
			rbody.MovePosition (transf.position + dirEmpuje * velocidad * Time.deltaTime);

		} else {
			velocidad = 0;
		}

		//Si v = 0; significa que el personaje esta quieto
		anim.SetFloat ("velocidad", velocidad);
	}

	////Movimiento del personaje mientras apuntamos con el arco
	void movimientoApuntarArco ()
	{
		velocidad = 0;


		// The nearest-enemy snap runs once per aim, on the first frame after alFrente was set.
		if (alFrente) {
			alFrente = false;

			Transform enemigoCercano = null;
			float prevProx = Mathf.Infinity;
			// Compared with squared distance, so the snap range is about sqrt(190) ≈ 13.8 units.
			float maxProx = 190f;
			Vector3 actDist = transf.position;

			List<Transform> objetivos = new List<Transform> ();
			for (int i = 0; i < ge.enemigosMapa.Length; i++) {
				if (ge.enemigosMapa [i].gameObject.activeSelf && !ge.enemigosMapa [i].enemigoMuerto) {
					objetivos.Add (ge.enemigosMapa [i].enemyTransform);
				}
			}

			// Sumas los enemigos del boss si es que los hay y estan vivos
			if ((ge.bossInstancia != null)) {
				if (ge.bossInstancia.GetComponent <RecibirAtaquesBoss> ().vida > 0) {
					objetivos.Add (ge.bossInstancia);
				}
			}

			for (int i = 0; i < objetivos.Count; i++) {
				Vector3 dirDist = objetivos [i].position - actDist;
				float actMagDist = dirDist.sqrMagnitude;
				// prevProx tracks the closest target even beyond range, so if the nearest one is
				// out of range nobody is chosen.
				if (actMagDist < prevProx) {
					if (actMagDist < maxProx) {
						enemigoCercano = objetivos [i];
					}
					prevProx = actMagDist;
				}
			}

			if (enemigoCercano != null) {
				Vector3 direccion = new Vector3 (enemigoCercano.position.x, 0, enemigoCercano.position.z) -
				                   new Vector3 (transf.position.x, 0, transf.position.z);
				Quaternion rotacion = Quaternion.LookRotation (direccion);

				transf.rotation = rotacion;

				rotHuesoX = 5.5f;
				// Bone pitch follows the height difference: a target 1 unit higher gives -5 + 6.5
				// = 1.5.
				rotHuesoY = -5f + ((enemigoCercano.position.y - transf.position.y) * 6.5f);
			}

			if (restringirAcciones) {
				restringirAcciones = false;
			}
		}

		float h = joystick.Horizontal ();
		float v = joystick.Vertical ();
		//Usaremos el input del joystick virtual para controlar los angulos a mover cuando apuntamos con el arco
		rotHuesoX -= h * 90 * Time.deltaTime;
		rotHuesoY += v * 90 * Time.deltaTime;

		//Clamp en los ejes que necesitamos
		rotHuesoX = Mathf.Clamp ((rotHuesoX), -45f, 45f);
		rotHuesoY = Mathf.Clamp ((rotHuesoY), -36f, 36f);


		saveRot = Quaternion.Euler (rotHuesoX, 0, rotHuesoY);

		//Modificamos la rotación del hueso
		hueso.localRotation = saveRot;

		//Generamos un rayo desde la posición del arma dependiendo de la rotación actual del hueso.
		Ray rayoApuntar = new Ray (origenDisparador.position, origenDisparador.forward);

		//Ubicar contorno de la mira en la dirección delineada por el rayo.
		crossbowSight.rectTransform.position = Camera.main.WorldToScreenPoint (rayoApuntar.GetPoint (5f));
	}

	//Funcion para disparar al apuntar
	public void apuntarDisparar ()
	{
		if (municion > 0) {
			// The counter is copied back to the active weapon's pool and to ControlPersistencia so
			// switching keeps the count.
			municion--;
			textoMunicion.text = municion.ToString ();
			anim.SetInteger ("ammo", municion);

			//Reproducimos el sonido de la ballesta
			if (armaActiva == 1) {
				sonidosScript.reproducirSonido ("DisparoBallesta");

				//Modificamos la municion respecto a las flechas activas y desactivamos la imagenn de la aguja
				if (flechasActivas == 0) {
					ControlPersistencia.controlPersistencia.municionFlechas = municion;
					municionFlechas = municion;
					verFlechaActiva [0].SetActive (false);
				} else {
					ControlPersistencia.controlPersistencia.municionFlechasExplosivas = municion;
					municionFlechasExplosivas = municion;
					verFlechaActiva [1].SetActive (false);
				}
			} else if (armaActiva == 2) {
				sonidosScript.reproducirSonido ("DisparoPistola");
				ControlPersistencia.controlPersistencia.municionPolicia = municion;
				municionPolicia = municion;
				efectoDisparoPistola.SetActive (true);
				StartCoroutine (offShootEffect ());
			} else {
				//Reproducimos el sonido del rifle y consumimos su municion, sin modificar tipo de flechas, ni aguja.
				sonidosScript.sonidoDisparoFusil ();
				ControlPersistencia.controlPersistencia.municionFusil = municion;
				municionFusil = municion;
				efectoDisparoFusil.SetActive (true);
				StartCoroutine (offShootEffect ());
			}

			// Aims through the on-screen sight so the shot goes where the player sees the mark,
			// not along the weapon's forward.
			Ray rayoTiro = Camera.main.ScreenPointToRay (crossbowSight.transform.position);

			RaycastHit Hit;
			// Triggers are ignored so trigger volumes do not catch the aim ray.
			if (Physics.Raycast (rayoTiro, out Hit, 1000f, layerMask, QueryTriggerInteraction.Ignore)) {
				//Nueva dirección del proyectil, un vector que va desde el origen del proyectil hasta el punto visado por el rayo.
				Vector3 drirFlecha = Hit.point - origenDisparador.position;
				drirFlecha = drirFlecha.normalized;

				//Instanciamos un nuevo proyectil.
				Flechas flecha = Instantiate (proyectil, origenDisparador.position, Quaternion.LookRotation (drirFlecha));
				flecha.dirProy = drirFlecha;
			} else {
				//Si no apunta a nada en el rango del rayo, se manda la municion al frente como por defecto.
				Vector3 drirFlecha = origenDisparador.forward;
				drirFlecha = drirFlecha.normalized;

				Flechas flecha = Instantiate (proyectil, origenDisparador.position, Quaternion.LookRotation (drirFlecha));
				flecha.dirProy = drirFlecha;
			}
		}
	}

	/// <summary>
	/// Turns off the muzzle flash after 0.05 s; it checks the weapon at that moment, so a switch in
	/// between hides the other flash.
	/// </summary>
	IEnumerator offShootEffect ()
	{
		yield return new WaitForSeconds (.05f);
		if (armaActiva == 2) {
			efectoDisparoPistola.SetActive (false);
		} else {
			efectoDisparoFusil.SetActive (false);
		}
	}

	//Modificador para cuando el personaje es invisible
	public void setInvisible (bool invisible)
	{
		// Despite its name, true makes the character visible and false hides it.
		refereciaVisual [0].enabled = invisible;
		refereciaVisual [1].enabled = invisible;
		meshSombra.enabled = invisible;
		linterna.SetActive (invisible);
		if (armaActiva == 1) {
			ballesta.SetActive (invisible);
		} else if (armaActiva == 2) {
			pistola.SetActive (invisible);
		} else if (armaActiva == 3) {
			fusil.SetActive (invisible);
		}
	}

	public void setPj (int actualPj)
	{
		if (actualPj == 0) {
			refereciaVisual [0].gameObject.SetActive (true);
			refereciaVisual [1].gameObject.SetActive (false);

			// Health swap: the outgoing character's health is stored and the incoming one's is
			// loaded; index 0 stores vidaJohn and loads vidaEdward.
			if (banderaInicio) {
				ControlPersistencia.controlPersistencia.vidaJohn = vida;
				vida = ControlPersistencia.controlPersistencia.vidaEdward;

				ControlPersistencia.controlPersistencia.vidaPersonaje = vida;

				resethealthBar (vida); //Actualizamos barra de salud
			}

		} else {
			refereciaVisual [0].gameObject.SetActive (false);
			refereciaVisual [1].gameObject.SetActive (true);

			if (banderaInicio) {
				ControlPersistencia.controlPersistencia.vidaEdward = vida;
				vida = ControlPersistencia.controlPersistencia.vidaJohn;

				ControlPersistencia.controlPersistencia.vidaPersonaje = vida;

				resethealthBar (vida); //Actualizamos barra de salud
			}
		}
		if (armaActiva != 0) {
			switchWeapon (armaActiva);

			//Si el personaje escogido es el segundo, desequipamos la ballesta temporalmente.
			if (actualPj == 1) {
				if (armaActiva == 1) {
					ballesta.SetActive (false);
					botonApuntar.enabled = false;
					armaActiva = 0;
					anim.SetInteger ("armaActiva", armaActiva);
					municion = 0;
					textoMunicion.text = string.Empty;
				}
			}
		}
		pjActivo = actualPj;
		ControlPersistencia.controlPersistencia.personajeActual = pjActivo;
	}

	public void resethealthBar (int ammount)
	{
		// Uses the vida field, not the parameter.
		GetComponent <RecibirAtaques> ().barraVida.startBar (vida);
	}

	public void switchWeapon (int actualWeapon)
	{
		// Switching is ignored while pushing or dead, leaving armaActiva unchanged.
		if (!emp.empujando && !muerto) {
			anim.SetTrigger ("cambiarArma");
			anim.SetInteger ("armaActiva", actualWeapon);
			if (banderaInicio) {
				sonidosScript.reproducirSonido ("CambiarArma");
			}

			if (actualWeapon == 1) {
				ballesta.SetActive (true);
				pistola.SetActive (false);
				fusil.SetActive (false);

				municionFlechas = ControlPersistencia.controlPersistencia.municionFlechas;
				municionFlechasExplosivas = ControlPersistencia.controlPersistencia.municionFlechasExplosivas;

				if (flechasActivas == 0) {
					municion = municionFlechas;
					verFlechaActiva [0].SetActive (true);
					verFlechaActiva [1].SetActive (false);
				} else {
					municion = municionFlechasExplosivas;
					verFlechaActiva [0].SetActive (false);
					verFlechaActiva [1].SetActive (true);
				}
				origenDisparador = direccionDisparo [0];
				// flechasActivas doubles as the index into setProyectil: 0 arrow, 1 explosive
				// arrow.
				proyectil = setProyectil [flechasActivas];
			} else if (actualWeapon == 2) {
				ballesta.SetActive (false);
				fusil.SetActive (false);
				pistola.SetActive (true);

				municionPolicia = ControlPersistencia.controlPersistencia.municionPolicia;
				municion = municionPolicia;

				origenDisparador = direccionDisparo [0];
				proyectil = setProyectil [2];
			} else if (actualWeapon == 3) {
				ballesta.SetActive (false);
				fusil.SetActive (true);
				pistola.SetActive (false);

				municionFusil = ControlPersistencia.controlPersistencia.municionFusil;
				municion = municionFusil;

				origenDisparador = direccionDisparo [1];
				proyectil = setProyectil [3];

				// An empty rifle hides its magazine so no reload prop is shown.
				if (municion <= 0) {
					proveedorFusil.SetActive (false);
				}
			}

			// Icon arrays are indexed from weapon 1, so actualWeapon must be 1 to 3 here.
			botonApuntar.sprite = iconoBotonApuntar [actualWeapon - 1];
			botonDisparar.sprite = iconoBotonDisparar [actualWeapon - 1];
			textoMunicion.text = municion.ToString ();

			armaActiva = actualWeapon;

			anim.SetInteger ("ammo", municion);

			if (!botonApuntar.enabled) {
				botonApuntar.enabled = true;
			}
		}
	}

	/// <summary>
	/// Animation event: 1 shows the arrow in hand, anything else moves it back to the loaded-arrow
	/// marker.
	/// </summary>
	public void ponerNuevaFlecha (int active)
	{
		if (active == 1) {
			flechaMano.SetActive (true);
		} else {
			flechaMano.SetActive (false);
			verFlechaActiva [flechasActivas].SetActive (true);
		}
	}

	/// <summary>
	/// Animation event in three phases: drop the magazine (spawning a loose copy only if ammo
	/// remains), show it in hand, then seat it.
	/// </summary>
	public void ponerNuevoProveedor (int fase)
	{
		if (fase == 1) {
			proveedorFusil.SetActive (false);
			if (municionFusil > 0) {
				Instantiate (proveedorFusilInstancia, proveedorFusil.transform.position, proveedorFusil.transform.rotation);
			}
		} else if (fase == 2) {
			proveedorFusilMano.SetActive (true);
		} else {
			proveedorFusilMano.SetActive (false);
			proveedorFusil.SetActive (true);
		}
	}

	//Posiciona el personaje donde atrapó el enemigo.
	public void posCaidaEstrangulacion ()
	{
		// Only X and Z are taken from the grab point so the character keeps its current height.
		transf.position = new Vector3 (posicionAtrapado.x, transf.position.y, posicionAtrapado.z);
		restringirAcciones = false;
		eventosMapa.deshabilitarEnemigos (false);
	}
}
