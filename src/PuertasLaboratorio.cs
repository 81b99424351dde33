/*
 * Slides a pair of doors open while the player is in the trigger and closed when the player
 * leaves. Each enter or exit stops the running door coroutine before starting the other, so a
 * half-open door reverses from where it is. Both coroutines move each half 1 unit per second in
 * local space, once per frame. They end by snapping the halves: open at x = ±0.99, closed at x =
 * 0.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PuertasLaboratorio : MonoBehaviour
{
    [SerializeField] private Transform izquierda;
    [SerializeField] private Transform derecha;
    private AudioSource audS;

    private void Awake()
    {
        this.audS = GetComponent<AudioSource>();
    }

    IEnumerator abrirPuerta()
    {
        audS.Play();
        while (true)
        {
            // At 60 fps each half moves about 0.0167 per frame, so opening from fully closed takes
            // about 0.99 s.
            derecha.Translate(Vector3.right * Time.deltaTime * 1, Space.Self);
            izquierda.Translate(Vector3.right * Time.deltaTime * -1, Space.Self);
            // Only derecha is tested for the end position; izquierda is snapped along with it.
            if (derecha.localPosition.x >= 0.99f)
            {
                derecha.localPosition = new Vector3(0.99f, derecha.localPosition.y, derecha.localPosition.z);
                izquierda.localPosition = new Vector3(-0.99f, derecha.localPosition.y, derecha.localPosition.z);
                break;
            }
            yield return null;
        }
    }

    IEnumerator cerrarPuerta()
    {
        audS.Play();
        while (true)
        {
            derecha.Translate(Vector3.right * Time.deltaTime * -1, Space.Self);
            izquierda.Translate(Vector3.right * Time.deltaTime * 1, Space.Self);
            if (derecha.localPosition.x <= 0f)
            {
                derecha.localPosition = new Vector3(0f, derecha.localPosition.y, derecha.localPosition.z);
                izquierda.localPosition = new Vector3(0f, derecha.localPosition.y, derecha.localPosition.z);
                break;
            }
            yield return null;
        }
    }

    private void OnTriggerEnter(Collider col)
    {
        if (col.CompareTag("Player"))
        {
            // Stopping first keeps the open and close loops from moving the halves in opposite
            // directions at the same time.
            StopAllCoroutines();
            StartCoroutine(abrirPuerta());

        }
    }

    private void OnTriggerExit(Collider col)
    {
        if (col.CompareTag("Player"))
        {
            StopAllCoroutines();
            StartCoroutine(cerrarPuerta());

        }
    }
}
