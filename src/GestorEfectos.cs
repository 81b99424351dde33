/*
 * Turns camera filter effects and animators on or off by a numeric index, so callers can choose an
 * effect without holding the components themselves.
 */
using UnityEngine;

public class GestorEfectos : MonoBehaviour
{

    //Instancias : Equivale a "variable" que guarda el componente del script "Camera Filter
    //Pack  de ULTIMATE MOBILE CAMERA EFFECTS"
    [SerializeField] CameraFilterPack_FX_EarthQuake earthQuake;
    [SerializeField] CameraFilterPack_AAA_Blood_Plus hit;
    [SerializeField] CameraFilterPack_TV_WideScreenHorizontal efectoCine;
    [SerializeField]Animator hitAnimator;
    [SerializeField]Animator healAnimator;

    public void activeEffectIndex(int index, bool enabled)
    {

        // 0 is the widescreen bars, 1 the earthquake, 2 the blood filter plus its animator, and 3
        // fires the heal OnEffect trigger while ignoring enabled; other indices do nothing.
        switch (index)
        {

            case 0:
                efectoCine.enabled = enabled;
                break;
            case 1:
                earthQuake.enabled = enabled;
                break;
            case 2:
                hit.enabled = enabled;
                hitAnimator.enabled = enabled;
                break;
            case 3:
                healAnimator.SetTrigger("OnEffect");
                break;

        }

    }
}
