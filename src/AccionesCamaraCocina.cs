/*
 * Places a cutscene camera at one of five anchor transforms and plays a puzzle sound for each
 * shot, while Update fades the ambient source in or out by one step per frame. posicionar picks
 * the clip from the shot number and estado. Shot 5 also starts or ends the looping smoke sound by
 * setting activarHumo or desaparecerHumo, and Update clears that flag once the volume passes its
 * limit. startDangerTheme brings a second looping track up on thisAudioSource after a delay.
 */
using UnityEngine;
using System.Collections;

public class AccionesCamaraCocina : MonoBehaviour
{
    public GameObject camara;
    public AudioSource audioSource;
    public AudioSource thisAudioSource;

    private bool desaparecerHumo;
    private bool activarHumo;

    public Transform[] posicionesCamara = new Transform[5];
    public AudioClip[] audiosPuzzle = new AudioClip[4];
    // Start is called before the first frame update
    void Start()
    {
        audioSource.volume = 0.5f;
    }

    // Update is called once per frame
    void Update()
    {
        if (desaparecerHumo)
        {
            // Steps are per frame, not per second: from 0.5 at 0.004 a step the fade takes 125
            // frames, about two seconds at 60 fps.
            audioSource.volume = audioSource.volume - 0.004f;
            thisAudioSource.volume = thisAudioSource.volume - 0.004f;
            if(audioSource.volume <= 0)
            {
                desaparecerHumo = false;
            }
        }
        if (activarHumo)
        {
            // Climbs from the 0.1 set by shot 5 back to 0.5 in 100 frames.
            audioSource.volume = audioSource.volume + 0.004f;
            if (audioSource.volume >= 0.5f)
            {
                activarHumo = false;
            }
        }
    }
    public void posicionar(int posicion,bool estado)
    {
        camara.GetComponent<Camera>().enabled = true;
        // A number outside 1 to 5 matches no case: the camera is still enabled, but it is not
        // moved and no sound plays.
        switch (posicion)
        {
            case 1:
                if (!estado) {
                    audioSource.PlayOneShot(audiosPuzzle[2]);
                } else
                {
                    audioSource.PlayOneShot(audiosPuzzle[3]);
                }
                // With worldPositionStays false, the camera keeps its old local offset under the
                // new anchor, so cases 1, 4 and 5 zero it afterwards.
                camara.transform.SetParent(posicionesCamara[0], false);
                camara.transform.localPosition = new Vector3(0, 0, 0);
                break;
            case 2:
                audioSource.PlayOneShot(audiosPuzzle[2]);
                camara.transform.SetParent(posicionesCamara[1], false);
                break;
            case 3:
                audioSource.PlayOneShot(audiosPuzzle[3]);
                camara.transform.SetParent(posicionesCamara[2], false);
                break;
            case 4:
                if (!estado)
                {
                    audioSource.PlayOneShot(audiosPuzzle[0]);
                } else
                {
                    audioSource.PlayOneShot(audiosPuzzle[2]);
                }
                camara.transform.SetParent(posicionesCamara[3], false);
                camara.transform.localPosition = new Vector3(0, 0, 0);
                break;
            case 5:
                if (!estado)
                {
                    activarHumo = true;
                    audioSource.loop = true;
                    audioSource.volume = 0.1f;
                    audioSource.clip = audiosPuzzle[1];
                    audioSource.Play();
                    StartCoroutine(startDangerTheme());
                } else
                {
                    desaparecerHumo = true;
                    // Restarting from 0.5 gives the fade-out the same 125-frame length, whatever
                    // level the fade-in had reached.
                    audioSource.volume = 0.5f;
                }
                camara.transform.SetParent(posicionesCamara[4], false);
                camara.transform.localPosition = new Vector3(0, 0, 0);
                break;
        }
    }

    IEnumerator startDangerTheme()
    {
        // After five seconds the second track starts at 0.1 and gains 0.004 per frame, reaching
        // 0.4 after 75 frames.
        yield return new WaitForSeconds(5.0f);
        thisAudioSource.loop = true;
        thisAudioSource.volume = 0.1f;
        thisAudioSource.clip = audiosPuzzle[5];
        thisAudioSource.Play();
        while (true)
        {
            thisAudioSource.volume = thisAudioSource.volume + 0.004f;
            if (thisAudioSource.volume >= 0.4f)
            {
                break;
            }
            yield return null;
        }
    }
}
