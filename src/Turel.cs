/*
 * Drives a turret that, once the player is within 2000 units, plays its raise animation once,
 * turns toward the player and flags listed enemies to attack, and within 1500 units counts down
 * and fires fireballs at the player. Start gives a random yaw and a small forward nudge. All
 * per-frame work stops while DeadB is true.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class Turel : MonoBehaviour {
	public GameObject Player;
	public GameObject TurelGUn;
	public  Vector3 vv;
	public RaycastHit hit;
	public float timerandom;
	public float timereset;
	public AnimationClip UP;
	public bool AnimB;
	public List<GameObject> EnemyLIst;
	public Action<Enemy> OnDeath ;
	
	public float TimeToShoot ;
	public float DeltaTime ;
	public GameObject FireBall;
	public Transform ShootDirection;
	public float Distance;
	public bool DeadB ;
	// Use this for initialization
	void Start () {
		// Update reads Player every frame, so an object named "Player" must exist before this
		// runs.
		Player = GameObject.Find ("Player");
		transform.rotation = Quaternion.Euler (0, UnityEngine.Random.Range (0, 360), 0);
		transform.Translate (Vector3.forward * 50 * Time.deltaTime);
		// The integer overload of Random.Range excludes its upper bound, so this yields 1 to 9.
		timerandom = UnityEngine.Random.Range (1, 10);
		DeltaTime = TimeToShoot;
	}
	
	// Update is called once per frame
	void Update () 
	{if (!DeadB)
		{Distance = Vector3.Distance (Player.transform.position, transform.position);

			if (Vector3.Distance (Player.transform.position, transform.position) < 2000) {
				// AnimB latches so the raise animation starts only on the first in-range frame.
				if (!AnimB) {
					AnimB = true;
					gameObject.GetComponent<Animation>().Play(UP.name);
				TurelGUn.transform.Rotate(new Vector3(0,180,0));}
				else {
					// Once the raise animation finishes, the gun's local yaw is held at 180
					// degrees every frame.
					if (!GetComponent<Animation>().isPlaying){TurelGUn.transform.localRotation = Quaternion.Euler(new Vector3(0,180,0));}}
				 // The enemy list is looked up again through EnemyManager on each loop pass, and
				 // every listed enemy gets AtackB set to true whatever its own distance.
				 for (int i = 0;i < GameObject.Find("EnemyManager").GetComponent<EnemyRespawn>().Enemies.Count;i++){GameObject EnemyL = GameObject.Find("EnemyManager").GetComponent<EnemyRespawn>().Enemies[i].gameObject;
					if (Vector3.Distance (EnemyL.transform.position, transform.position) < 2000){
						EnemyL.GetComponent<Enemy>().AtackB= true;}else{EnemyL.GetComponent<Enemy>().AtackB = true;}}		
				transform.LookAt (Player.transform, Vector3.up * Time.deltaTime);	
			}
			// The shot timer runs only while the player is within 1500 units and pauses outside
			// that range.
			if (Vector3.Distance (Player.transform.position, transform.position) < 1500) {
				DeltaTime -= Time.deltaTime;

				// Firing at 0.5 rather than 0 shortens each wait: with TimeToShoot 3, shots come
				// every 2.5 seconds.
				if (DeltaTime <= 0.5f) {
					GameObject FB = Instantiate (FireBall, ShootDirection.position, gameObject.transform.rotation);
					                                   
					FB.transform.forward
							= (Player.transform.position + new Vector3 (0, 30, 0) - ShootDirection.position).normalized;
					FB.GetComponent<Fire> ().WhoS = 1;
					DeltaTime = TimeToShoot;
				}
			}}
		
	}
	
	void OnTriggerEnter(Collider col){
	
	}
}
