/*
 * Animates one lever about its x axis between a lower and an upper stop. It records the resting
 * side in lugar as "abajo" or "arriba", swaps its bulb between red and green materials and plays a
 * click. A mouse click forwards the lever's id to the parent GestorPuzzlePalancas, which decides
 * which levers to flip through activar.
 */
using UnityEngine;

public class PpalancasCuarto : MonoBehaviour
{
    public string lugar;
    public bool lugarArriba;
    public bool moviendome;
    public float velocidadMovimiento;
    public bool moverAbajo;
    public bool moverArriba;
    public Material luzRoja;
    public Material LuzVerde;
    public AudioClip[] sonidosPalanca = new AudioClip[2];
    private AudioSource audioS;
    public GameObject objetoBombilla;
    public int id;
    public GestorPuzzlePalancas gpp;


    // Use this for initialization
    void Start()
    {
        audioS = GetComponent<AudioSource>();
        // An empty lugar does not count as "arriba", so the first activar moves the lever up.
        lugar = string.Empty;
        moviendome = false;
        // Replaces any inspector value with the manager found on this object or its parents.
        gpp = GetComponentInParent<GestorPuzzlePalancas>();

        velocidadMovimiento = 40f;
    }

    private void FixedUpdate()
    {
        if (moverAbajo == true)
        {
            // Moving down decreases x. The lever keeps turning while x is below 43 or above 320,
            // passing through 0, and stops once x lands between them.
            Vector3 currentRotation = transform.rotation.eulerAngles;
            transform.rotation = Quaternion.Euler(currentRotation + Vector3.left * Time.deltaTime * velocidadMovimiento);

            //Arriba = 288grados  || Abajo = 32grados 
            if ((transform.eulerAngles.x) < 43.0f || (transform.eulerAngles.x) > 320.0f)
            {
                moviendome = true;
            }
            else
            {
                moverAbajo = false;
                moviendome = false;
                lugar = "abajo";
                audiosPalanca(0);
                objetoBombilla.GetComponent<Renderer>().material = luzRoja;
            }
        }

        if (moverArriba == true)
        {
            Vector3 currentRotation = transform.rotation.eulerAngles;
            transform.rotation = Quaternion.Euler(currentRotation + Vector3.right * Time.deltaTime * velocidadMovimiento);

            // The up move uses bounds one degree lower than the down move, so a lever resting just
            // past one edge is still inside the band on its first step back and does not stop at
            // once.
            if ((transform.eulerAngles.x) < 42.0f || (transform.eulerAngles.x) > 319.0f)
            {
                moviendome = true;
            }
            else
            {
                moverArriba = false;
                moviendome = false;
                lugar = "arriba";
                audiosPalanca(0);
                objetoBombilla.GetComponent<Renderer>().material = LuzVerde;
            }

        }

    }

    public void activar()
    {
        if (lugar == "arriba")
        {
            moverAbajo = true;
        }
        else
        {
            moverArriba = true;
        }
    }

    public void reiniciarPalancas()
    {
        // Levers with ids 1 and 3 start moving up and those with ids 2 and 4 move down. lugar
        // changes only when the motion ends, and any other id leaves the flags untouched.
        switch (id)
        {
            case 1:
                moverAbajo = false;
                moverArriba = true;
                break;

            case 2:
                moverAbajo = true;
                moverArriba = false;
                break;
            case 3:
                moverAbajo = false;
                moverArriba = true;
                break;

            case 4:
                moverAbajo = true;
                moverArriba = false;
                break;
        }
    }

    public void audiosPalanca(int sonido)
    {
        // sonidosPalanca needs an entry at the given index; the stops in this class always pass 0.
        audioS.clip = sonidosPalanca[sonido];
        audioS.Play();
    }

    public void lucesPalancas(bool estadoPuzzle)
    {
        // true sets red and false sets green; GestorPuzzlePalancas passes false for a solved
        // puzzle.
        if (estadoPuzzle == true)
        {
            objetoBombilla.GetComponent<Renderer>().material = luzRoja;
        }
        else
        {
            objetoBombilla.GetComponent<Renderer>().material = LuzVerde;
        }
    }

    /// <summary>
    /// Unity calls this when the mouse is released over the same collider it was pressed on.
    /// </summary>
    private void OnMouseUpAsButton()
    {
        gpp.activarPalanca(id);
    }
}
