using UnityEngine;
using System.Collections;

[RequireComponent(typeof(ParticleSystem))]
public class WFX_AutoDestructShuriken : MonoBehaviour 
{	
	public bool OnlyDeactivate;
	
	void OnEnable()
	{
		// Starts again on every enable, so a reused object is checked again.
		StartCoroutine ("CheckIfAlive");
	}

	/// <summary>
	/// Checks every half second, and IsAlive(true) includes child systems. With OnlyDeactivate set,
	/// it deactivates the object instead of destroying it.
	/// </summary>
	IEnumerator CheckIfAlive ()
	{
		while(true) 
		{
			yield return new WaitForSeconds(0.5f);
			if(!GetComponent<ParticleSystem>().IsAlive(true))
			{
				if(!OnlyDeactivate)
					GameObject.Destroy(this.gameObject);
				else
					this.gameObject.SetActive(false);
				break;
			}
		}
	}
}
