/*
 * On a mouse click, spawns the demo's particle effect where the cursor ray hits this collider
 * within 9999 units, facing out along the surface normal.
 */
using UnityEngine;

public class WFX_Demo_Wall : MonoBehaviour {
	public WFX_Demo demo;
	
	void OnMouseDown(){
		RaycastHit hit = new RaycastHit();
		if(!GetComponent<Collider>().Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, 9999))
			return;
		
		GameObject psystem = demo.spawnParticle();
		psystem.transform.position = hit.point;
		psystem.transform.rotation = Quaternion.FromToRotation(Vector3.forward, hit.normal);
	}
}
