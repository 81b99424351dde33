/*
 * Uses a UI Image fill as a health bar, where 100 health equals a fill of 0.8. The bar turns
 * yellow below 0.55 and red below 0.28. Each hit subtracts from the fill and starts one blink
 * sequence, unless one is already running.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UpdateHealthBar : MonoBehaviour
{
    private bool oscilando;
    [SerializeField] private Image healthBar;

    private void Awake()
    {
        if (healthBar == null)
        {
            healthBar = GetComponent<Image>();
        }
    }

    public void updateHealthBar(int ammount)
    {
        // Example: 25 damage removes 0.8 × 0.25 = 0.2 of fill. The `100f` makes the division
        // floating point.
        healthBar.fillAmount -= 0.8f * (ammount / 100f);
        if (!oscilando)
        {
            StartCoroutine(oscillateBar());
            oscilando = true;
        }
        // Only yellow or red are set here; green is restored solely by startBar.
        if ((healthBar.fillAmount < 0.55f) && (healthBar.fillAmount >= 0.28f))
        {
            healthBar.color = new Color(1f, 237f / 255f, 0f);
        }
        else if (healthBar.fillAmount < 0.28f)
        {
            healthBar.color = new Color(255, 0, 0);
        }


    }

    public void startBar(int ammount)
    {
        // Sets the fill absolutely, unlike updateHealthBar, and picks green when the fill is 0.55
        // or more.
        healthBar.fillAmount = 0.8f * (ammount / 100f);
        if ((healthBar.fillAmount < 0.55f) && (healthBar.fillAmount >= 0.28f))
        {
            healthBar.color = new Color(1f, 237f / 255f, 0f);
        }
        else if (healthBar.fillAmount < 0.28f)
        {
            healthBar.color = new Color(255, 0, 0);
        }
        else
        {
            healthBar.color = Color.green;
        }
    }


    /// <summary>
    /// Toggles alpha between 0 and 1 for eight pulses 0.13 seconds apart, with seven waits, about
    /// 0.91 seconds. It ends with full alpha and clears `oscilando` so the next hit can blink
    /// again.
    /// </summary>
    IEnumerator oscillateBar()
    {
        int pulsos = 0;
        int alpha = 0;
        bool boolApha = false;
        while (true)
        {
            boolApha = !boolApha;
            if (boolApha)
            {
                alpha = 0;
            }
            else 
            {
                alpha = 1;
            }

            healthBar.color = new Color(healthBar.color.r, healthBar.color.g, healthBar.color.b, alpha);
            pulsos++;
            if (pulsos >= 8)
            {
                oscilando = false;
                healthBar.color = new Color(healthBar.color.r, healthBar.color.g, healthBar.color.b, 1f);
                break;
            }
            yield return new WaitForSeconds(0.13f);
        }
    }
}
