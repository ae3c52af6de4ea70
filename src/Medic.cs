using System;
using UnityEngine;
using UnityEngine.UI;

public class Medic : MonoBehaviour
{
    public Action<Medic> OnDeath;

    
    public string Test;

    void Start()
    {
	   
    }

    void Update()
    {        
    }

    void OnTriggerEnter(Collider col)
    {
        if (col.transform.CompareTag("Player"))
        {
            Test = col.tag;
            Destroy(gameObject);
            // Pickup restores full health directly, without updating the slider.
            col.gameObject.GetComponent<Control>().Health = 500;
            // Nothing shown subscribes to OnDeath, so the medic is not replaced.
            if (OnDeath != null)
            OnDeath(this);
        }
    }
}
