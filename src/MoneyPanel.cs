/*
 * Keeps the player's money, saved in PlayerPrefs and shown in a text field.
 */
using UnityEngine;
using UnityEngine.UI;



public class MoneyPanel : MonoBehaviour
{
    public static MoneyPanel Instance;
    public int Money;
    public Text MoneyText;

	public void Awake()
	{
	    Instance = this;
        // Loads the saved total through AddMoney, so the field and the saved value start in step.
        AddMoney(PlayerPrefs.GetInt("Money"));
	}

    public void AddMoney(int value)
    {
            Money += value;
        // Every change, including spending, is saved at once.
        PlayerPrefs.SetInt("Money", Money);
        MoneyText.text = Money.ToString();
    }
}
