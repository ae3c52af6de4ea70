/*
 * Handles hits for the fireball, the laser and the melee collider, telling them apart by object
 * name. A spawned copy is named after its prefab plus "(Clone)". The fireball gets a 500 impulse
 * and 100 damage, the laser 1000 and 50, and Fite 25 damage.
 */
using UnityEngine;

public class Fire : MonoBehaviour
{
	public int damage;
	public int WhoS;

	void Start ()
	{
		if (gameObject.name == "Fire(Clone)") {
			GetComponent<Rigidbody>().AddRelativeForce (Vector3.forward * 500, ForceMode.Impulse);
			damage = 100;
		}
		if (gameObject.name == "Lazer(Clone)") {
			GetComponent<Rigidbody>().AddRelativeForce (Vector3.forward * 1000, ForceMode.Impulse);
			damage = 50;
		}
		if (gameObject.name == "Fite") {
			damage = 25;
		}
	}

	void OnTriggerEnter(Collider col)
	{
		// Projectiles are removed on touching anything not tagged EnemesTag, while the melee
		// collider stays. Destroy only takes effect later, so the damage checks below still run.
		if (gameObject.name != "Fite" && col.tag!="EnemesTag")
		{
			Destroy(gameObject);
		}

		if (col.transform.CompareTag("Player"))
		{
			// A touched player takes 15 damage whoever fired.
			col.gameObject.GetComponent<Control>().ReceiveDamage(15);
		}
		if (col.transform.CompareTag("Turel") || col.transform.CompareTag("Enemy"))
		{
			// Player shots keep WhoS at 0 and hurt Turel and Enemy targets through a HilPoint on
			// the object or its parent.
			if (WhoS!=1)
			{
				col.gameObject.GetComponentInParent<HilPoint>().ReceiveDamage(damage);
			}
		}
	}
	
		
}
