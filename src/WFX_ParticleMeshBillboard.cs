/*
 * Keeps a private copy of the particle mesh and, before each camera renders it, rewrites its
 * vertices from the stored originals so the mesh faces that camera.
 */
using UnityEngine;

[RequireComponent(typeof(ParticleSystemRenderer))]
public class WFX_ParticleMeshBillboard : MonoBehaviour {

	private Mesh mesh;
	private Vector3[] vertices;
	private Vector3[] rvertices;
	
	// Use this for initialization
	void Awake () {
		// Instantiating the mesh means the vertex edits touch only this copy, not the shared mesh
		// asset.
		mesh = GameObject.Instantiate (GetComponent<ParticleSystemRenderer>().mesh);
		GetComponent<ParticleSystemRenderer>().mesh = mesh;
		vertices = new Vector3[mesh.vertices.Length];
		for (int i = 0; i < vertices.Length; i++) {
			vertices[i] = mesh.vertices[i];
		}
		rvertices = new Vector3[vertices.Length];
	}
	
	void OnWillRenderObject() {
		if (mesh == null || Camera.current == null)
				return;

		Quaternion rot = Quaternion.LookRotation(Camera.current.transform.forward, Camera.current.transform.up);
		Quaternion inv = Quaternion.Inverse(transform.rotation);
		// Applying the camera rotation and then the inverse of the object's rotation cancels the
		// object's own orientation, leaving only the camera-facing turn.
		for (int i = 0; i < rvertices.Length; i++) {
			rvertices [i] = rot * vertices[i];
			rvertices [i] = inv * rvertices[i];
		}
		mesh.vertices = rvertices;
	}
}
