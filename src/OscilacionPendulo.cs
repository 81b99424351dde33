using UnityEngine;

/// <summary>
/// Swings between +_angle and -_angle around its starting X rotation once
/// GestorPendulos.activarMecanismo is on.
/// </summary>
public class OscilacionPendulo : MonoBehaviour {
	
	
	
	public GestorPendulos manager;
	
	private BoxCollider pendulumCollider;
	
	private bool enPosicion;
	
	public bool check;
	
	
	[Range(0,360)][SerializeField] float _angle = 90.0f;  //angulo de inclinación
	
	[Range(0,5)] [SerializeField] float _speed = 2;	//velocidad
	
	
	//AUDIO
	[SerializeField] bool tieneSonido;
	[SerializeField] AudioSource audioSource;

	
	private Transform tr;
	private Transform meshGuillotina;


	private Quaternion _start;	//inicio de la rotación
	private Quaternion _end;	//fin de la rotación
	
	
	[Range(0,10)] [SerializeField] float _startTime;
	
	void Awake(){
		
		tr= GetComponent<Transform>();
		meshGuillotina=tr.GetChild(0);
		pendulumCollider = meshGuillotina.GetComponent<BoxCollider>();
		
		
		if(tieneSonido && audioSource==null){
			
			audioSource=GetComponent<AudioSource>();
			
		}
		

		
		
	}
	
	
	
	void Start () {

		// Both end rotations come from the rotation at Start, so the pendulum must be in its rest
		// pose at that point.
		_start = PendulumRotation(_angle);
		_end = PendulumRotation(-_angle);

	}
	
	void FixedUpdate () {
		
		if(manager.activarMecanismo){
			
			
			// First active step only: straightens the blade mesh and enables its collider so it
			// can hit the player.
			if (enPosicion==false){
				
				meshGuillotina.localRotation = Quaternion.Euler ( 0,meshGuillotina.localEulerAngles.y,meshGuillotina.localEulerAngles.z);
				pendulumCollider.enabled=true;
				enPosicion=true;
				
			}
			
			_startTime += Time.deltaTime;
			
			//El péndulo rota desde el ángulo inicial al final y de vuelta a la posición incial semejando un seno
			tr.rotation = Quaternion.Lerp (_start,_end, (Mathf.Sin( _startTime * _speed + Mathf.PI / 2) + 1) / 2 );
		}
		
	}
	
	
	void ResetTimer(){
		
		//resetea el tiempo
		_startTime = 0;
		
	}


    /// <summary>
    /// Example: rest X 10 and angle 90 give 100; 200 would wrap to -160.
    /// </summary>
    Quaternion PendulumRotation(float angle){

		Quaternion currentRotation = tr.rotation;
		float targetAngle = currentRotation.eulerAngles.x + angle;
		
		//Convertir el angulo objetivo de la posicion del pendulo a un rango de 360
		if (targetAngle > 180)
			targetAngle -= 360;
		else if (targetAngle < -180)
			targetAngle += 360;
		
		currentRotation.eulerAngles = new Vector3 (targetAngle, currentRotation.eulerAngles.y,currentRotation.eulerAngles.z) ;
		return currentRotation;
	}
	
	public void playSound(){
		
		//Reproducir sonido
		if(audioSource){
			audioSource.Play();
			
			if (check){
				print ("audioSource.Play ()");
			}
			
		}
		
	}
	
	
}
