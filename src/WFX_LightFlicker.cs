using UnityEngine;
using System.Collections;

// Flicker a light so it's like a flame or something
[RequireComponent(typeof(Light))]
public class WFX_LightFlicker : MonoBehaviour
{
	float timer;
	public float time = 0.05f;
	
	void Start(){
		timer = time;
		StartCoroutine( "Flicker");
	}
	
	/// <summary>
	/// Toggles the light, then waits whole frames until time seconds have passed. At 0.05 the light
	/// switches about every 0.05 s, rounded up to a frame.
	/// </summary>
	IEnumerator Flicker(){
		while (true) {
			GetComponent<Light>().enabled = !GetComponent<Light>().enabled;
			//do Nothing in this time
			while(true){
				timer -= Time.deltaTime;
				yield return null;
				if(timer <= 0f)
					break;
			}
			timer=time;
		}
	}
}
