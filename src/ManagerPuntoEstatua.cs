/*
 * Marks one statue slot: when a statue tagged EstatuaPuzzle enters, it is recorded, this collider
 * is switched off and the shared ManagerPuzzleEstatuas is asked to settle it here. The director's
 * posicionesCorrectas counts the slots holding the statue named in estatuaCorrecta, and reaching 5
 * completes the puzzle two seconds later. The two rotation methods turn the held statue toward
 * puntoCentral on the ground plane, one gradually and one at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ManagerPuntoEstatua : MonoBehaviour
{
    public ManagerPuzzleEstatuas directorPuzzle;
    public Transform estatuaActualPunto;
    public string estatuaCorrecta;
    public Vector3 posicionPunto;
    public Transform puntoCentral;
    private Transform tr;
    private BoxCollider boxCollider;


    void Awake()
    {
        directorPuzzle = FindObjectOfType<ManagerPuzzleEstatuas>();
        tr = GetComponent<Transform>();
        boxCollider = GetComponent<BoxCollider>();
        posicionPunto = tr.position;
    }

    void OnTriggerEnter(Collider col)
    {
        // A slot holds one statue; entries while one is recorded are ignored.
        if (col.CompareTag("EstatuaPuzzle") && !estatuaActualPunto)
        {
            boxCollider.enabled = false;
            estatuaActualPunto = col.transform;
            StartCoroutine(directorPuzzle.posicionarEstatua(tr.position, boxCollider));

            if (estatuaActualPunto.name == estatuaCorrecta)
            {
                directorPuzzle.posicionesCorrectas++;
                if (directorPuzzle.posicionesCorrectas == 5 && estatuaActualPunto)
                {
                    StartCoroutine(puzzleCompletado());
                }
            }
            
        }
    }

    void OnTriggerExit(Collider col)
    {
        // Only the recorded statue leaving clears the slot, and the count never drops below zero.
        if(col.CompareTag("EstatuaPuzzle") && col.transform == estatuaActualPunto)
        {
            if (estatuaActualPunto.name == estatuaCorrecta)
            {
                if(directorPuzzle.posicionesCorrectas > 0)
                {
                    directorPuzzle.posicionesCorrectas--;
                }
            }
            estatuaActualPunto = null;
        }   
    }
    IEnumerator puzzleCompletado()
    {
        yield return new WaitForSeconds(2.0f);
        directorPuzzle.completado();
    }

    public IEnumerator mirarPuntoCentral()
    {
        // Zeroing y on both points keeps the direction level, so LookRotation only yaws the
        // statue.
        Vector3 targetPos = new Vector3(puntoCentral.position.x, 0, puntoCentral.position.z);
        Vector3 estatuaPos = new Vector3(estatuaActualPunto.position.x, 0, estatuaActualPunto.position.z);
        Vector3 dir = targetPos - estatuaPos;
        Quaternion target = Quaternion.LookRotation(dir);
        float targetEulerAnglesY = target.eulerAngles.y;

        while (true)
        {
            // Each frame covers 0.8 × deltaTime of the remaining angle, about 1.3 % at 60 fps, so
            // the turn eases out; within 0.5 degrees it snaps to the exact target.
            float angleY = Mathf.LerpAngle(estatuaActualPunto.eulerAngles.y, targetEulerAnglesY, Time.deltaTime * 0.8f);
            estatuaActualPunto.eulerAngles = new Vector3(0, angleY, 0);
            if (Mathf.Abs(Mathf.Abs(targetEulerAnglesY) - Mathf.Abs(estatuaActualPunto.eulerAngles.y)) < 0.5f)
            {
                estatuaActualPunto.rotation = target;
                break;
            }
            yield return null;
        }
    }

    public void establecerRotacionInicial()
    {
        Vector3 targetPos = new Vector3(puntoCentral.position.x, 0, puntoCentral.position.z);
        Vector3 estatuaPos = new Vector3(estatuaActualPunto.position.x, 0, estatuaActualPunto.position.z);
        Vector3 dir = targetPos - estatuaPos;
        estatuaActualPunto.rotation = Quaternion.LookRotation(dir);
    }
}
