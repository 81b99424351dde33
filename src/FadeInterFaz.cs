using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Fades the Image on this object, as ControlFades.fade does but with no loading object: true
/// goes from clear to black, false from black to clear, over tiempoFade seconds. At either end the
/// image is hidden.
/// </summary>
public class FadeInterFaz : MonoBehaviour
{
    private Image imagenFade;
    private bool estaEnTransicion;
    private float transicion;
    private bool estaActivado;
    private float duracion;

    public void Awake()
    {
        imagenFade = GetComponent<Image>();
        transicion = 0.0f;
    }

    public void Update()
    {
        if (estaEnTransicion)
        {
            transicion += estaActivado ? Time.deltaTime * (1 / duracion) : -Time.deltaTime * (1 / duracion);
            imagenFade.color = Color.Lerp(new Color(0, 0, 0, 0), Color.black, transicion);

            if (transicion > 1f || transicion < 0f)
            {
                estaEnTransicion = false;
                imagenFade.enabled = false;
            }
        }
    }

    public void fade(bool accion, float tiempoFade)
    {
        imagenFade.enabled = true;
        this.estaActivado = accion;
        this.estaEnTransicion = true;
        this.duracion = tiempoFade;
        transicion = estaActivado ? 0 : 1;
    }
}
