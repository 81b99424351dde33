/*
 * Fades a full-screen image to or from black. fade sets the direction and duration, and Update
 * advances the blend each frame until it leaves 0..1. It then hides the image and, after a fade to
 * black, shows the second loading object instead.
 */
using UnityEngine;
using UnityEngine.UI;


public class ControlFades : MonoBehaviour
{
    public Image imagenFade;
    public GameObject imagenSegundaCargando;
    private bool estaEnTransicion;
    private float transicion;
    private bool estaActivado;
    private float duracion;

    public Canvas fadeCanvas;

    private void Awake()
    {
        transicion = 0.0f;
    }

    void Update()
    {
        if (estaEnTransicion)
        {
            // Progress moves at 1/duracion per second, so a call with 1.7 lasts about 1.7 s.
            transicion += estaActivado ? Time.deltaTime * (1 / duracion) : -Time.deltaTime * (1 / duracion);
            imagenFade.color = Color.Lerp(new Color(0, 0, 0, 0), Color.black, transicion);

            if (transicion > 1f || transicion < 0f)
            {
                estaEnTransicion = false;
                imagenFade.enabled = false;
                if (estaActivado)
                {
                    imagenSegundaCargando.SetActive(true);
                }
            }
        }
    }

    public void fade(bool accion, float tiempoFade)
    {
       this.fadeCanvas.enabled = true;
       imagenSegundaCargando.SetActive(false);
       imagenFade.enabled = true;
       this.estaActivado = accion;
       this.estaEnTransicion = true;
       this.duracion = tiempoFade;
       // true starts from clear (0) and goes toward black; false starts from black (1) and goes
       // toward clear.
       transicion = estaActivado ? 0 : 1;
    }

    public void segundoFade(bool accion2, float tiempo)
    {
        imagenSegundaCargando.SetActive(accion2);
    }
}
