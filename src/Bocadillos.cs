/*
 * Shows a speech-bubble line that fades in, stays, then fades out. escribirBocadillo sets the text
 * and starts the fade-in and a wait timer. Update runs the fade-in, counts the timer and, when it
 * expires, runs the fade-out that empties the text. Each fade feeds its own progress value to
 * Color.Lerp, which clamps it to 0..1.
 */
using UnityEngine;
using UnityEngine.UI;

public class Bocadillos : MonoBehaviour
{
    public Text CampoText;
    private bool estaEscribiendo;
    private bool estaborrando;
    private float transicionEscribir;
    private float transicionBorrar;
    private bool estaActivado;
    private float duracion;
    private float tiempoTextoEspera;
    private float auxTemEspera;
    private bool activarCDTexto;

    // Start is called before the first frame update
    void Start()
    {
        estaEscribiendo = false;
        estaborrando = false;
        duracion = 1.2f;
        tiempoTextoEspera = 4.5f;
        auxTemEspera = 0f;
        activarCDTexto = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (estaEscribiendo)
        {
            // estaActivado is only set true, so progress grows at 1/1.2 per second and reaches the
            // 1.2 stop after about 1.44 s, the last part at full opacity.
            transicionEscribir += estaActivado ? Time.deltaTime * (1 / duracion) : -Time.deltaTime * (1 / duracion);
            CampoText.color = Color.Lerp(new Color(1, 1, 1, 0), new Color(1, 1, 1, 1), transicionEscribir);

            if (transicionEscribir > 1.2f)
            {
                estaEscribiendo = false;
                transicionEscribir = 0f;
            }
        }
        if (estaborrando)
        {
            transicionBorrar += estaActivado ? Time.deltaTime * (1 / duracion) : -Time.deltaTime * (1 / duracion);
            CampoText.color = Color.Lerp(new Color(1, 1, 1, 1), new Color(1, 1, 1, 0), transicionBorrar);
            // Ends after about 1.32 s, then the text is emptied and made fully transparent.
            if (transicionBorrar > 1.1f)
            {
                estaborrando = false;
                transicionBorrar = 0f;
                this.CampoText.text = string.Empty;
                CampoText.color = new Color(0, 0, 0, 0);
            }
        }

        if (activarCDTexto)
        {
            auxTemEspera += Time.deltaTime;
            // The 4.5 s wait starts when the text is written and overlaps the fade-in, so the
            // fade-out begins 4.5 s after the call.
            if(auxTemEspera > tiempoTextoEspera)
            {
                estaborrando = true;
                activarCDTexto = false;
                auxTemEspera = 0f;
            }
        }
    }

    public void escribirBocadillo(string texto)
    {
        // A new line during a fade-out cancels it and restarts the fade-in from the current
        // transicionEscribir. A call made during a fade-in keeps that fade's progress, since it is
        // not reset here.
        if (estaborrando)
        {
            estaborrando = false;
            transicionBorrar = 0f;
            estaActivado = true;
            activarCDTexto = true;
            CampoText.text = texto;
            auxTemEspera = 0f;
            estaEscribiendo = true;
        }
        else
        {
            CampoText.color = new Color(0, 0, 0, 0);
            estaActivado = true;
            activarCDTexto = true;
            CampoText.text = texto;
            estaEscribiendo = true;
            auxTemEspera = 0f;
        }
    }
}
