/*
 * Loading screen animation: two smoke layers scroll left, the front one 1.5 times faster than the
 * back one, while the loading text's alpha pulses between 0.2 and 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class SmokeLoading : MonoBehaviour
{
    public float uvRectVelocity;

    private RawImage imgBackSmoke;
    private RawImage imgFrontSmoke;
    private Text textLoading;
    private bool maxAlpha;

    void Awake()
    {
        // Children are found by index (0 text, 1 back smoke, 3 front smoke), so the hierarchy
        // order must match.
        textLoading = transform.GetChild(0).GetComponent<Text>();
        imgBackSmoke = transform.GetChild(1).GetComponent<RawImage>();
        imgFrontSmoke = transform.GetChild(3).GetComponent<RawImage>();
    }

    void Update()
    {
        var uvRecDeltaTime = Time.deltaTime * uvRectVelocity;
        imgBackSmoke.uvRect = new Rect(imgBackSmoke.uvRect.x - uvRecDeltaTime, imgBackSmoke.uvRect.y, 
            imgBackSmoke.uvRect.width, imgBackSmoke.uvRect.height);
        imgFrontSmoke.uvRect = new Rect(imgFrontSmoke.uvRect.x - uvRecDeltaTime * 1.5f, imgFrontSmoke.uvRect.y,
            imgFrontSmoke.uvRect.width, imgFrontSmoke.uvRect.height);

        // maxAlpha flips at each bound and sets the fade direction; at 1.4 alpha per second, one
        // fade from 1 to 0.2 takes about 0.57 s.
        if(textLoading.color.a >= 1)
        {
            maxAlpha = true;
        }
        if(textLoading.color.a <= 0.2f)
        {
            maxAlpha = false;
        }

        if (maxAlpha)
        {
            textLoading.color = new Color(textLoading.color.r, textLoading.color.g, textLoading.color.b,
                textLoading.color.a - 1.4f * Time.deltaTime);
        }
        else
        {
            textLoading.color = new Color(textLoading.color.r, textLoading.color.g, textLoading.color.b,
                textLoading.color.a + 1.4f * Time.deltaTime);
        }
    }
}
