/*
 * Plays one-shot clips on this object's AudioSource: named effects, footsteps for the current
 * surface, a rifle shot, and battle lines for the active character. Floor triggers set tipoSuelo
 * through cambiarTipoSuelo, and the footstep clip is read from it.
 */
using UnityEngine;

public class sonidos : MonoBehaviour
{
    public movAnimRbdy movimientos;
    public AudioClip[] listaSonidos;
    [SerializeField] AudioClip[] sonidosPasos;
    public int tipoSuelo;
    [SerializeField] AudioClip disparoFusil;
    [SerializeField] AudioClip[] clipsBattleEdward;
    [SerializeField] AudioClip[] clipsBattleJhon;

    private AudioSource audS;

    void Awake()  //Guarda el componente AudioSource en un objeto
    {
        audS = GetComponent<AudioSource>();
        
        
    }

    public void reproducirSonido(string sonido)
    {
        for (int a = 0; a < listaSonidos.Length; a++)
        {
            // A clip's ToString is its name plus this suffix, so this matches by name, and every
            // matching entry plays.
            if ((sonido+" (UnityEngine.AudioClip)") == listaSonidos[a].ToString())
            {
                audS.PlayOneShot(listaSonidos[a]);
            }
        }


    }

    public void cambiarTipoSuelo(int suelo)
    {
        tipoSuelo = suelo;
    }

    public void reproducirSonidoPasos()
    {
        
        if (audS)
        {
            // tipoSuelo must index sonidosPasos, e.g. 0 to 4 as set by the floor triggers.
            audS.PlayOneShot(sonidosPasos[tipoSuelo]);
        }
    }

    public void sonidoDisparoFusil()
    {
        audS.PlayOneShot(disparoFusil);
    }

    public void sonidosBatalla(int index) {
        // pjActivo 0 picks Edward's clips; any other value picks Jhon's.
        if (movimientos.pjActivo == 0)
        {
            audS.PlayOneShot(clipsBattleEdward[index]);
        }
        else {
            audS.PlayOneShot(clipsBattleJhon[index]);
        }
    }
   
  
}
