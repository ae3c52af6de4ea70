using UnityEngine;

/// <summary>
/// Finds the object named "Player" on start and does nothing per frame.
/// </summary>
public class TurelRot : MonoBehaviour {
	GameObject Player;
	// Use this for initialization
	void Start () {
		Player = GameObject.Find ("Player");
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
}
