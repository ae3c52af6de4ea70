/*
 * Reload takes a score and hides every zone object among the first four whose threshold the score
 * exceeds. The first time a zone passes, ZoneAdd marks it, shows its name with an animation and
 * plays a sound.
 */
using UnityEngine;
using UnityEngine.UI;
public class ZoneMeneger : MonoBehaviour {
	public GameObject[] Zone;
	public int[] ZoneOchiv;
	public  int OchTest; 
	public bool[] Zoneb;
	public GameObject NewzonG;
	public Text NewzonTextG;
	public static ZoneMeneger Instance;
	// Use this for initialization
	void Start () {
	
	}
	public void Reload (int Ochiv){
		OchTest = Ochiv;
		// The fixed range 0 to 3 requires every array to hold at least four entries.
		for (int i = 0; i <= 3; i ++) {
			if (Ochiv > ZoneOchiv[i]){if(Zoneb[i]==false){ZoneAdd(i);}Zone[i].SetActive(false);}}
	}
	void ZoneAdd(int NumZone){
		Zoneb [NumZone] = true;
		if(NumZone == 0){NewzonTextG.text = "Downtown";NewzonG.GetComponent<Animation>().Play();}
		// Zone 1 also marks zone 2, so zone 2 is hidden later without its own announcement.
		if (NumZone == 1) {Zoneb[NumZone+1] = true;{NewzonTextG.text = "Harbor\nChinaTown";NewzonG.GetComponent<Animation>().Play();}}
		if (NumZone == 3) {Zoneb[NumZone] = true;{NewzonTextG.text = "Village";NewzonG.GetComponent<Animation>().Play();}}
		GetComponent<AudioSource>().Play ();
	}
}
