/*
 * Plays a book sound on request through the serialized AudioSource or, if that is unset, the one
 * on the same object.
 */
using UnityEngine;

public class SonidosLibro : MonoBehaviour {

    public AudioClip audiosPuerta;
    [SerializeField] AudioSource audioSource;

    private void Awake()
    {
        if(audioSource == null)
        {
            audioSource = GetComponent<AudioSource>();
        }
    }

    public void sonidoLibro()
    {
        audioSource.Play();
    }
}
