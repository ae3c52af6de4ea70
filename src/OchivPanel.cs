/*
 * Holds the score, shows it, and passes each new total to the zone manager.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class OchivPanel : MonoBehaviour
{
    public static OchivPanel Instance;
    public ZoneMeneger ZM;

    public int Ochiv;
    public Text OchivText;

    public void Awake()
    {
        Instance = this;
        // Adding zero shows the starting score and lets ZM load its first zone.
        AddOchiv(0);
    }

    public void AddOchiv(int value)
    {
        // The score is not saved, so it starts from its Inspector value each time the scene loads.
        Ochiv += value;
        
            OchivText.text = Ochiv.ToString();
        ZM.Reload(Ochiv);
    }
}
