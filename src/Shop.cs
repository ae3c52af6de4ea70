/*
 * Sells the two weapons for money and then selects them on the player.
 */
using UnityEngine;
using UnityEngine.UI;




public class Shop : MonoBehaviour
{
    bool RocketB;
    bool LazerB;

    /// <summary>
    /// The first purchase costs 2500 and marks the laser as bought; later calls only select it. The
    /// bought flags are not saved.
    /// </summary>
    public void LazerF()
    {
        if (!LazerB)
        {
            if (MoneyPanel.Instance.Money >= 2500)
            {
                // Spending goes through AddMoney, so the text and PlayerPrefs follow.
                MoneyPanel.Instance.AddMoney(-2500);
                Control.Instance.Weapon = 1;
                LazerB = true;
            }
        } else
        {
            Control.Instance.Weapon = 1;
        }
    }
    /// <summary>
    /// The rocket works the same way for 5000 and selects weapon 0.
    /// </summary>
    public void racketF()
    {
        if (!RocketB)
        {
            if (MoneyPanel.Instance.Money >= 5000)
            {
                MoneyPanel.Instance.AddMoney(-5000);
                Control.Instance.Weapon = 0;
                RocketB = true;
            }
        }
        else
        {
            Control.Instance.Weapon = 0;
        }
    }
}
