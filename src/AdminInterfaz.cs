/*
 * Slides the inventory panel between an open position, read from its layout at start, and a closed
 * position 165 units to the left. Each call to switchInventoryPanel starts a coroutine that eases
 * the panel toward the side it is not on and flips abierto when it arrives.
 */
using System.Collections;
using UnityEngine;

public class AdminInterfaz : MonoBehaviour
{
    public RectTransform panelInventario;
    private float cerradoPosicionX;
    private float abiertoPosicionX;
    private bool abierto;
    private bool empezar;

    void Start()
    {
        if (panelInventario == null)
        {
            panelInventario = GameObject.Find("PanelInventarioMarco").GetComponent<RectTransform>();
        }
        abiertoPosicionX = panelInventario.anchoredPosition.x;
        // The closed position is 165 units left of the open one, and the panel starts closed.
        cerradoPosicionX = panelInventario.anchoredPosition.x - 165;
        panelInventario.anchoredPosition = new Vector2(cerradoPosicionX, panelInventario.anchoredPosition.y);
    }

    public void switchInventoryPanel()
    {
        StartCoroutine(switchPosition());
    }

    IEnumerator switchPosition()
    {
        while (true)
        {
            if (!abierto)
            {
                var posicionObjetivo = new Vector2(abiertoPosicionX, panelInventario.anchoredPosition.y);
                // Lerp with factor 5·deltaTime covers a fraction of the remaining gap on each
                // step, so the panel slows near the target; at deltaTime 0.02 it moves 10% of the
                // gap.
                panelInventario.anchoredPosition = Vector2.Lerp(panelInventario.anchoredPosition,
                    posicionObjetivo, 5f * Time.deltaTime);

                // Snaps into place once within one unit, because the eased approach never reaches
                // the target exactly.
                if (panelInventario.anchoredPosition.x > abiertoPosicionX - 1)
                {
                    panelInventario.anchoredPosition = posicionObjetivo;
                    abierto = true;
                    break;
                }
            }
            else
            {
                var posicionObjetivo = new Vector2(cerradoPosicionX, panelInventario.anchoredPosition.y);
                panelInventario.anchoredPosition = Vector2.Lerp(panelInventario.anchoredPosition,
                    posicionObjetivo, 5f * Time.deltaTime);

                if (panelInventario.anchoredPosition.x < cerradoPosicionX + 1)
                {
                    panelInventario.anchoredPosition = posicionObjetivo;
                    abierto = false;
                    break;
                }
            }
            // Waits about 0.01 s between steps, but the real step rate still depends on the frame
            // rate.
            yield return new WaitForSeconds(0.01f);
        }
    }
}
