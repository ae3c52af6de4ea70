/*
 * Keeps an effect object; spawnParticle returns a new copy each call.
 */
using UnityEngine;

public class WFX_Demo : MonoBehaviour {
	public GameObject effect;

	public GameObject spawnParticle(){
		return Instantiate(effect);
	}
}
