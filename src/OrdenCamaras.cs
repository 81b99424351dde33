using System.Collections;
using UnityEngine;

public class OrdenCamaras : MonoBehaviour {
	
	public Camera camaraPricipal;
	public Camera CamaraMenu;
	public Camera eventsCamera;

    private Transform eventsCamTransf;
    private IEnumerator corrutina;

    // Use this for initialization
    void Start () {
		eventsCamTransf = eventsCamera.transform;
        eventsCamera.transform.position= camaraPricipal.transform.position;
        eventsCamTransf.rotation = camaraPricipal.transform.rotation;
        corrutina = StartVerCamaraEvento(Vector3.zero, Vector3.zero, 0, false);
    }
	
	public void verCamaraMenuP(){
		CamaraMenu.enabled=true;
		camaraPricipal.enabled=false;
	}
	
	public void verCamaraPrincipal(){
        StopAllCoroutines();
		camaraPricipal.enabled=true;
        if (eventsCamera.orthographic) {
            eventsCamera.orthographic = false;
        }
        // Puts the events camera back under the main camera's grandparent. The main camera must
        // have two ancestors.
        eventsCamTransf.parent = camaraPricipal.transform.parent.parent;
        eventsCamera.enabled =false;
        eventsCamera.transform.position = camaraPricipal.transform.position;
        eventsCamera.transform.rotation = camaraPricipal.transform.rotation;
        // The menu camera may be unassigned, so it is only disabled when present.
        if (CamaraMenu) {
            CamaraMenu.enabled = false;
        }
	}

    /// <summary>
    /// Macro método que gestiona el metodo para ver la camara de eventos desde una instancia para ejecutarla.
    /// </summary>
    /// <param name="posicion">Posicion donde iniciará la camara</param>
    /// <param name="direccion">Posicion donde termina la camara</param>
    /// <param name="suavidad">Velocidad del viaje de la camara</param>
    /// <param name="orthographic">Determina si es del tipo ortografico (!perspective)</param>
    public void verCamaraEvento(Vector3 posicion, Vector3 direccion, float suavidad, bool orthographic)
    {
        StopAllCoroutines();
        corrutina = StartVerCamaraEvento(posicion, direccion, suavidad, orthographic);
        StartCoroutine(corrutina);
    }

    /// <summary>
    /// Metodo que se encarga de gestionar el proceso de la camara de eventos para ejecutarla.
    /// </summary>
    IEnumerator StartVerCamaraEvento(Vector3 posicion, Vector3 direccion, float suavidad, bool orthographic)
	{
        // Detached so the shot stays fixed in the world while the rig moves.
        eventsCamTransf.parent = null;
        camaraPricipal.enabled =false;
		eventsCamera.enabled = true;
		eventsCamera.transform.position = posicion;
        // direccion is a point to look at, not a direction. If posicion equals direccion,
        // LookRotation gets a zero vector.
        Quaternion camRotation = Quaternion.LookRotation(direccion- posicion);

        //Ajuste de la camara si es ortografica
        if (orthographic) {
            // Orthographic mode is only switched on here. verCamaraPrincipal switches it back off.
            eventsCamera.orthographic = orthographic;
            eventsCamera.orthographicSize = 0.5f;
        }

        // A nonzero suavidad eases the rotation each frame, e.g. 5*0.02 = 0.1 of the remaining
        // angle, and the loop runs until the next shot or the main camera stops it. Zero snaps
        // at once.
        if (suavidad != 0)
        {
            while (true)
            {
                eventsCamTransf.rotation = Quaternion.Slerp(eventsCamTransf.rotation, camRotation, suavidad * Time.deltaTime);
                yield return null;
            }
        }
        else {
            eventsCamTransf.rotation = camRotation;
        }
    }
}
