/*
 * Lever that passes its indiceLlve to PuzzleCocina when used, then blocks reuse and player
 * movement for a cooldown. accionMecanismo lifts the collider centre, sets the inherited cdAccion
 * flag and restricts movement; Update counts past 1.5 seconds before undoing all three.
 */
using UnityEngine;

public class LlavesPuzzlecocina : Mecanismo
{
    public int indiceLlve;
    public PuzzleCocina activadorLLaves;
    private float tiempocdAccion;
    private float auxTiempo;
    private Animator anim;
    public AudioSource audioSource;
    [SerializeField]
    private BoxCollider llaveCol;
    // Start is called before the first frame update
    void Start()
    {
        audioSource =GetComponent<AudioSource>();
        anim = GetComponent<Animator>();
        if (llaveCol == null)
        {
            llaveCol = GetComponent<BoxCollider>();
        }
        auxTiempo = 0;
        tiempocdAccion = 1.5f;
    }

    // Update is called once per frame
    void Update()
    {
        if (cdAccion)
        {
            auxTiempo += Time.deltaTime;
            if(auxTiempo > tiempocdAccion)
            {
                cdAccion = false;
                auxTiempo = 0;
                activadorLLaves.gpCocina.eventosMapa.restringirMovimiento(false);
                llaveCol.center = new Vector3(llaveCol.center.x, 0, llaveCol.center.z);
            }
        }
    }

    public override void accionMecanismo()
    {
        // Moving the centre to y 100 takes the trigger out of reach without disabling it; Update
        // restores y to 0, not to the earlier value.
        llaveCol.center = new Vector3(llaveCol.center.x,100, llaveCol.center.z);
        anim.SetTrigger("AccionarPalanca");
        cdAccion = true;
        audioSource.Play();
        activadorLLaves.activacion(indiceLlve);
        activadorLLaves.gpCocina.eventosMapa.restringirMovimiento(true);
    }
}
