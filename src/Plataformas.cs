/*
 * A platform mechanism that runs once. The first accionMecanismo disables a blocking collider,
 * untags the object and locks player movement. It then slides the platform along local +X at 1
 * unit per second to abiertaPosX, playing start, loop and stop clips from sonidosAscensor.
 * cdAccion stays true while the platform moves.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Plataformas : Mecanismo
{
    [SerializeField]
    private float abiertaPosX=0f;
    [SerializeField]
    private BoxCollider stopPlatform;

    public EventosMapa eventosMapa;

    [SerializeField]
    private AudioClip[] sonidosAscensor;

    private bool activada;
    private Transform tr;

    private AudioSource audioSource;
    private void Awake()
    {
        tr = GetComponent<Transform>();
        audioSource=GetComponent<AudioSource>();
    }
    public override void accionMecanismo()
    {
        // activada is never reset here, so later calls do nothing.
        if (!activada) {
            activada = true;
            cdAccion = true;
            stopPlatform.enabled = false;
            gameObject.tag = "Untagged";
            eventosMapa.restringirMovimiento(true);
            StartCoroutine(activarPlataforma());
        }
    }

    IEnumerator activarPlataforma() {
        // Uses clips 0, 1 and 2, so sonidosAscensor needs at least three.
        audioSource.PlayOneShot(sonidosAscensor[0]);
        yield return new WaitForSeconds(0.4f);
        audioSource.clip=sonidosAscensor[1];
        audioSource.Play();
        while (true) {
            tr.localPosition += Vector3.right * Time.deltaTime;
            // Snaps to the exact target. For example, starting at x = -3 with a target of 0, the
            // move takes about 3 s after the 0.4 s start clip.
            if (tr.localPosition.x >= abiertaPosX) {
                tr.localPosition= new Vector3(abiertaPosX, tr.localPosition.y, tr.localPosition.z);
                cdAccion = false;
                eventosMapa.restringirMovimiento(false);
                audioSource.Stop();
                audioSource.PlayOneShot(sonidosAscensor[2]);
                break;
            }
            yield return null;
        }
    }
}
