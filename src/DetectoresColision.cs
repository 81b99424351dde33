using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Each detector takes one fountain; once a fountain's DetectorPosicion child enters, the detector
/// closes itself so it counts only once.
/// </summary>
public class DetectoresColision : MonoBehaviour
{
    //Un detector manejara los demas, si el primero detecta que la fuente esta correctamente le confirma a los demas que se pueden desactivar
    [SerializeField] private PuzzleFuentes directorPuzzle;
    private BoxCollider boxCol;
    //CambioFuentes es el contenedor de las fuentes
    private Transform fuente;
    private Transform thisTr;

    private void Awake()
    {
        boxCol = GetComponent<BoxCollider>();
        thisTr = GetComponent<Transform>();
    }

    private void OnTriggerEnter(Collider col)
    {
        // Only the child named DetectorPosicion counts, so other colliders of the fountain or
        // player are ignored.
        if(col.name== "DetectorPosicion")
        {
            //Desactiva la posibilidad de que entren y salgan objetos o se mueva por el mismo
            boxCol.enabled = false;

            // The fountain must have an Empujar component on this child or a parent, or the call
            // fails.
            Empujar emp = col.GetComponentInParent<Empujar>();
            //Sustrae en 1 el contador de movimientos de la fuente
            emp.push();

            //Envia al controlador del puzzle la correcta colocacion de una fuente
            directorPuzzle.fuentesActivas += 1;

            //Almacena el padre para trabajar con el despues
            fuente = col.transform.parent;

            //Deshabilita el collider de las fuentes hijas mientras terminan de acomodar
            BoxCollider[] cols = fuente.GetComponentsInChildren<BoxCollider>();

            for(int i = 0; i < cols.Length; i++)
            {
                cols[i].enabled = false;
            }

            //Habilito el collider de La fuente principal (parte unitiva)
            fuente.GetComponent<BoxCollider>().enabled = true;

            StartCoroutine(acomodarFuente());
        }
    }

    //Mueve suavemente la parte unitiva de la fuente hacia el detector actual
    private IEnumerator acomodarFuente()
    {
        directorPuzzle.playSound(3);
        // This loop never ends, so the fountain keeps easing toward the detector in x and z for as
        // long as this object is active.
        while (true)
        {
            fuente.position = Vector3.Slerp(fuente.position, new Vector3(thisTr.position.x, fuente.position.y, thisTr.position.z), Time.deltaTime * 2);
            
            yield return null;
        }
    }
}
