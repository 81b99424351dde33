/*
 * Handles one emblem slot in the gate puzzle. When the player enters its trigger, it registers
 * itself as the manager's active mechanism and caches the player's components on the manager the
 * first time. acomodarInsigniaRanura shows the slot's emblem and flattens the slot collider. On a
 * normal slot it also keeps a hidden copy of the emblem and moves the gate toward local y 8.2. On
 * the final slot it instead calls activarUltimaRanura. retirarEmblema undoes a normal placement
 * and sends the gate to 4.5 if it was at 8.2. Both gate animations switch off the interact
 * button's raycasts until they finish.
 */
using UnityEngine;
using UnityEngine.UI;

public class MecanismoRanuraRejas : MonoBehaviour
{
    public MeshRenderer insignia;
    public GestorPuzzleRejas managerPuzzle;
    public BoxCollider boxCol;
    public Transform controlReja;
    public InsigniaLeon insigniaEnMecanismo;
    [SerializeField] private AudioClip[] audiosPuzzle;
    [SerializeField] private AudioSource audioSource;
    [SerializeField] private bool ranuraFinal;

    public void acomodarInsigniaRanura(InsigniaLeon insigniaTr)
    {
        if (!ranuraFinal)
        {
            //instaciamos la insigna en el mecanismo
            InsigniaLeon temp;
            temp = Instantiate(insigniaTr, insignia.transform.position, Quaternion.identity);
            // The copy is not visible, but it keeps an enabled collider and a reference back to
            // this slot.
            temp.GetComponent<MeshRenderer>().enabled = false;
            temp.GetComponent<BoxCollider>().enabled = true;
            temp.mecanismoRanura = this;
            insignia.enabled = true;
            //modificalos valores del colider de la ranura para que las rejas puedan subir obteniendo mas espacio de salida
            boxCol.size = new Vector3(boxCol.size.x, 0, boxCol.size.z);
            //manejamos la referencia de la insignia instanciada*
            insigniaEnMecanismo = temp;
            //audio on
            audioSource.PlayOneShot(audiosPuzzle[0]);

            // A gate already sitting exactly at 8.2 is nudged to 8.3 instead of animating; any
            // other height runs subirReja up to 8.2.
            if (controlReja.localPosition.y == 8.2f)
            {
                controlReja.localPosition = new Vector3(controlReja.localPosition.x, 8.3f, controlReja.localPosition.z);
            }
            else
            {
                StartCoroutine(subirReja());
            }

            // Only the first emblem placed on any slot marks the manager as started and sets the
            // door's estadoPuerta to 0.
            if (!managerPuzzle.comenzado)
            {
                managerPuzzle.comenzado = true;
                managerPuzzle.puerta.estadoPuerta = 0;
            }
        }
        else
        {
            //audio on
            audioSource.PlayOneShot(audiosPuzzle[0]);
            insignia.enabled = true;
            boxCol.size = new Vector3(boxCol.size.x, 0, boxCol.size.z);
            managerPuzzle.activarUltimaRanura();
        }
    }

    private void OnTriggerEnter(Collider col)
    {
        if (col.CompareTag("Player"))
        {
            managerPuzzle.permitirActivacion = true;
            managerPuzzle.mecanismoActivo = this;
            // Filled only once, from whichever slot the player touches first; every slot then
            // shares these references.
            if (managerPuzzle.eventosMapa == null)
                managerPuzzle.eventosMapa = col.GetComponent<EventosMapa>();

            if (managerPuzzle.btnInteraccion == null)
                managerPuzzle.btnInteraccion = col.GetComponent<BtnInteraccionAcciones>();
        }
    }

    private void OnTriggerExit(Collider col)
    {
        if (col.CompareTag("Player"))
        {
            managerPuzzle.permitirActivacion = false;
        }
    }

    /// <summary>
    /// Runs the same gate movement as placing an emblem, but without placing one.
    /// </summary>
    public void rejasArribaCompletado()
    {
        StartCoroutine(subirReja());
    }

    private System.Collections.IEnumerator subirReja()
    {
        // The button stops receiving raycasts during the motion and gets them back when the gate
        // stops.
        managerPuzzle.btnInteraccion.botonInteraccion.raycastTarget = false;
        //audio on
        audioSource.PlayOneShot(audiosPuzzle[1]);
        while (true)
        {
            // The gate moves at 1.5 units per second until its local y reaches 8.2, then snaps to
            // exactly 8.2 so that the equality checks in this class can match it.
            controlReja.Translate(controlReja.up * Time.deltaTime * -1.5f);
            if (controlReja.localPosition.y >= 8.2f)
            {
                controlReja.localPosition = new Vector3(controlReja.localPosition.x, 8.2f, controlReja.localPosition.z);
                managerPuzzle.btnInteraccion.botonInteraccion.raycastTarget = true;
                yield break;
            }
            yield return null;
        }
    }

    private System.Collections.IEnumerator bajarReja()
    {
        managerPuzzle.btnInteraccion.botonInteraccion.raycastTarget = false;
        //audio on
        audioSource.PlayOneShot(audiosPuzzle[2]);
        while (true)
        {
            // The gate moves at 10 units per second until its local y is at or below 4.5, then
            // snaps to 4.5.
            controlReja.Translate(controlReja.up * Time.deltaTime * 10f);
            if (controlReja.localPosition.y <= 4.5f)
            {
                controlReja.localPosition = new Vector3(controlReja.localPosition.x, 4.5f, controlReja.localPosition.z);
                managerPuzzle.btnInteraccion.botonInteraccion.raycastTarget = true;
                yield break;
            }
            yield return null;
        }
    }

    public void retirarEmblema()
    {
        //cambiamos el colider a su estado original y destruimos la insignia del mecanismo
        boxCol.size = new Vector3(boxCol.size.x, 1.3f, boxCol.size.z);
        insignia.enabled = false;
        Destroy(insigniaEnMecanismo.gameObject);
        insigniaEnMecanismo = null;
        //bajamos la reja si es necesario
        if (controlReja.localPosition.y == 8.2f)
        {
            StartCoroutine(bajarReja());
        }
        else
        {
            controlReja.localPosition = new Vector3(controlReja.localPosition.x, 8.2f, controlReja.localPosition.z);
        }
    }
}
