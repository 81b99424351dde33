/*
 * Drives two five-position dial animators and a countdown shown in a Text. activacion maps a lever
 * number to a step count and a direction for each dial. Each coroutine steps its dial every half
 * second within 1 to 5, then marks itself analysed and calls verificarPuzzle. The check runs only
 * once both dials are analysed: both at 3 stops the timer and calls gpCocina.terminarPuzzle,
 * otherwise the flags are cleared. At zero the countdown calls tiempoTerminado.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PuzzleCocina : MonoBehaviour
{
    //En las animaciones de los relojes tener en cuenta que 
    //la primera posicion llamada Estado 1 es la que esta más
    //hacia la izquierda
    public Animator animDerecha;
    public Animator animIzquierda;
    public EfectoGas efectoIzquierda;
    public EfectoGas efectoDerecha;
    public int estadoActualDerecha;
    public int siguienteEstadoDerecha;
    public int estadoActualIzquierda;
    public int siguienteEstadoIzquierda;
    public GestorPuzzleCocina gpCocina;


    public Text vistaCronometro;

    private bool redyDerecha;
    private bool redyIzquierda;
    private bool analizarDerecha;
    private bool analizarIzquierda;

    [SerializeField]
    private float tiempoMaximo;
    private float cronometroPuzzle;
    private bool estadoCronometro;

    // Start is called before the first frame update
    void Start()
    {
        tiempoMaximo = 60.0f;
        estadoCronometro = false;
    }

    void FixedUpdate()
    {
        if (estadoCronometro)
        {
            // Inside FixedUpdate Time.deltaTime returns the fixed timestep, so this tracks game
            // time; the text shows one decimal, such as 42.5.
            tiempoMaximo -= Time.deltaTime;
            vistaCronometro.text = tiempoMaximo.ToString("f1");
            if (tiempoMaximo <= 0)
            {
                estadoCronometro = false;
                tiempoMaximo = 0;
                vistaCronometro.text = tiempoMaximo.ToString("f1");
                gpCocina.tiempoTerminado();
            }
        }
    }

    IEnumerator cambioEstadoDerecha(int cantidadMovimientos, bool direcionMov)
    {
        for (int i = 0; i < cantidadMovimientos; i++) 
        {
            if (!direcionMov)
            {
                siguienteEstadoDerecha = estadoActualDerecha - 1;
                // A step that would leave 1 to 5 ends the loop and drops the remaining steps: the
                // right dial at 4, asked to go up twice, moves once, to 5.
                if (siguienteEstadoDerecha < 1)
                {
                    break;
                }
            }
            else
            {
                siguienteEstadoDerecha = estadoActualDerecha + 1; 
                if (siguienteEstadoDerecha > 5)
                {
                    break;
                }
            }
            redyDerecha = false;
            animDerecha.SetInteger("EstadoActual", estadoActualDerecha);
            animDerecha.SetInteger("SiguienteEstado", siguienteEstadoDerecha);
            estadoActualDerecha = siguienteEstadoDerecha;
            yield return new WaitForSeconds(.5f);
        }
        analizarDerecha = true;
        verificarPuzzle();
    }

    IEnumerator cambioEstadoIzquieda(int cantidadMovimientos, bool direcionMov)
    {
        for (int i = 0; i < cantidadMovimientos; i++)
        {
            if (!direcionMov)
            {
                siguienteEstadoIzquierda = estadoActualIzquierda - 1;
                if (siguienteEstadoIzquierda < 1)
                {
                    break;
                }
                animIzquierda.SetInteger("EstadoActual", estadoActualIzquierda);
                animIzquierda.SetInteger("SiguienteEstado", siguienteEstadoIzquierda);
            }
            else
            {
                siguienteEstadoIzquierda = estadoActualIzquierda + 1;
                if (siguienteEstadoIzquierda > 5)
                {
                    break;
                }
                animIzquierda.SetInteger("EstadoActual", estadoActualIzquierda);
                animIzquierda.SetInteger("SiguienteEstado", siguienteEstadoIzquierda);
            }
            redyDerecha = false;
            estadoActualIzquierda = siguienteEstadoIzquierda;
            yield return new WaitForSeconds(.5f);
        }
        analizarIzquierda = true;
        verificarPuzzle();
    }

    public void activacion(int llaveG)
    {
        // Lever 1 moves both dials down one, lever 2 moves right up two and left down one, and
        // lever 3 moves right down one and left up one. From the reset state of right 4 and left
        // 1, lever 3 three times gives 1 and 4, then lever 2 gives 3 and 3.
        switch (llaveG)
        {
            case 1:
                analizarDerecha = false;
                analizarIzquierda = false;
                StartCoroutine(cambioEstadoDerecha(1, false));
                StartCoroutine(cambioEstadoIzquieda(1, false));
                break;
            case 2:
                StartCoroutine(cambioEstadoDerecha(2, true));
                StartCoroutine(cambioEstadoIzquieda(1, false));
                break;
            case 3:
                StartCoroutine(cambioEstadoDerecha(1, false));
                StartCoroutine(cambioEstadoIzquieda(1, true));
                break;
        }
    }

    public void reiniciarPuzzle()
    {
        estadoActualDerecha = 4;
        estadoActualIzquierda = 1;
        animDerecha.SetInteger("EstadoInicial", 4);
        animIzquierda.SetInteger("EstadoInicial", 1);
        iniciarCronometro();

    }

    public void verificarPuzzle()
    {
        // Both coroutines call this, so the first to finish returns without effect and the second
        // runs the check.
        if (analizarDerecha&& analizarIzquierda)
        {
            if(estadoActualDerecha == 3 && estadoActualIzquierda == 3)
            {
                estadoCronometro = false;
                gpCocina.terminarPuzzle();
            }
            else
            {
                // Clearing both flags lets the next lever's pair of coroutines start a fresh
                // check.
                analizarDerecha = false;
                analizarIzquierda = false;
            }
        }
    }
    public void iniciarCronometro()
    {
        cronometroPuzzle = 0;
        estadoCronometro = true;
    }
}
