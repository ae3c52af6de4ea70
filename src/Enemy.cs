/*
 * Makes an enemy wander at 50 units a second, picking a new random heading when a timer runs out
 * or a wall is within 5 units ahead. Within 600 units of the object named Player, or when AtackB
 * is set, it switches from its pickup model to its enemy model. It then counts down TimeToShoot
 * and fires a Fire projectile at the player when the path is clear.
 */
using UnityEngine;

public class Enemy : MonoBehaviour
{
	public GameObject Player;
	public bool AtackB;
	public Vector3 vv;
	public RaycastHit hit;
	public float timerandom;
	public float timereset;
	public AnimationClip Move, Shout,ToPickap, ToRobot, Dead;

	public float TimeToShoot;
	public float DeltaTime;
	public GameObject FireBall;
	public Transform ShootDirection;
	public float Distance;
	
	public GameObject Exsploise;

	public GameObject PickapO, EnemyO;

	public bool DeadB;

	
	void Start ()
	{
		Player = GameObject.Find("Player");
		GetComponent<Animation>()[Move.name].wrapMode = WrapMode.Loop;
		GetComponent<Animation>().Play(Move.name);
		transform.rotation = Quaternion.Euler(0, Random.Range(0,360),0);
		transform.Translate(Vector3.forward*50*Time.deltaTime);
		// Random.Range with ints excludes the maximum, so the first turn comes after 1 to 9
		// seconds. Later turns come after 5 to 9 seconds.
		timerandom = Random.Range(1,10);
		DeltaTime = TimeToShoot;
	}

	void Update ()
	{
		if (!DeadB) 
		{
			Debug.DrawRay (gameObject.transform.position, transform.TransformDirection (Vector3.forward) * 50);
			// A hit within 5 units sets timereset equal to timerandom, so the check below turns
			// the enemy on this same frame.
			if (Physics.Raycast (gameObject.transform.position, transform.TransformDirection (Vector3.forward) * 50, out hit, 5)) {
				timereset = timerandom;
			}

			timereset += Time.deltaTime;
			if (timereset >= timerandom) {
				transform.rotation = Quaternion.Euler (0, Random.Range (0, 360), 0);
				timereset = 0;
				timerandom = Random.Range (5, 10);
			}
			transform.Translate (Vector3.forward * 50 * Time.deltaTime);
		



			Distance= Vector3.Distance (Player.transform.position, transform.position);
			if (Vector3.Distance (Player.transform.position, transform.position) < 600 || AtackB) {
				PickapO.SetActive(false);
				EnemyO.SetActive(true);
				DeltaTime -= Time.deltaTime;
				if (DeltaTime<=0){
					// The enemy fires only if a ray toward the player hits nothing within the
					// distance minus 100 units. When blocked, DeltaTime stays at or below zero, so
					// it tries again every frame.
					if (!Physics.Raycast (gameObject.transform.position, (Player.transform.position - transform.position)/10, out hit, (Player.transform.position - transform.position).magnitude -100))
				{
					transform.LookAt (Player.transform);
					GameObject FB =	Instantiate (FireBall, ShootDirection.position, gameObject.transform.rotation);
					// The shot aims 30 units above the player's position.
					FB.transform.forward = (Player.transform.position + new Vector3(0,30,0) - ShootDirection.position).normalized;
					// WhoS 1 marks an enemy shot, so Fire does not apply it to HilPoint targets.
					FB.GetComponent<Fire>().WhoS = 1;
					DeltaTime = TimeToShoot;
					}
				}
			} else 
			{
				PickapO.SetActive(true);
				EnemyO.SetActive(false);
			}
		}
	}
}
