using UnityEngine;

/// <summary>
/// Merges all child meshes into one mesh on this object, in world space, and hides the sources.
/// </summary>
[RequireComponent(typeof(MeshFilter))]
[RequireComponent(typeof(MeshRenderer))]
public class MeshCombineScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// The result includes this object's own filter, so it is hidden and rebuilt too.
		MeshFilter[] meshFilters = GetComponentsInChildren<MeshFilter> ();

		CombineInstance[] combines = new CombineInstance[meshFilters.Length];



		for (int i = 0; i < meshFilters.Length; i++) {
			combines [i].mesh = meshFilters [i].sharedMesh;
			// Each child's world matrix is brought into this object's space, where the mesh is drawn.
			combines [i].transform = transform.worldToLocalMatrix * meshFilters [i].transform.localToWorldMatrix;
			meshFilters [i].gameObject.SetActive (false);
		}

		transform.GetComponent<MeshFilter> ().mesh = new Mesh ();
		transform.GetComponent<MeshFilter> ().mesh.CombineMeshes (combines);

		// Reactivates this object after the loop deactivated it along with its own filter.
		transform.gameObject.SetActive (true);
	}
}
