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
            // Pickup restores full health as NextF does, so the slider follows.
            Control player = col.gameObject.GetComponent<Control>();
            player.ReceiveDamage(-500 + player.Health);
            // EnemyRespawn subscribes to OnDeath, so the medic is replaced.
            if (OnDeath != null)
            OnDeath(this);
        }
    }
}
