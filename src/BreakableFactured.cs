using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// Holds fragments as children, records their local poses and can scatter them or pull them back.
/// </summary>
public class BreakableFactured : MonoBehaviour
{

	private Dictionary<GameObject, Vector3> fractureInitialPosition = new Dictionary<GameObject, Vector3>();
	private Dictionary<GameObject, Quaternion> fractureInitialRotation = new Dictionary<GameObject, Quaternion>();


	// Use this for initialization
	void Start ()
	{
		// Poses are recorded at Start, so the children present then are the only ones Gather can
		// restore.
		foreach (Transform child in transform) {
			fractureInitialPosition.Add (child.gameObject, child.localPosition);
			fractureInitialRotation.Add (child.gameObject, child.localRotation);
		}
	}


	// Update is called once per frame
	void Update () {
	
	}

	public void Blow(Action onComplete)
	{
		// A running gather loop is stopped, so it no longer pulls the fragments back.
		StopAllCoroutines ();
		foreach (Transform child in transform) {
			var _chRg = child.GetComponent<Rigidbody> ();
			if (_chRg != null) {
				// Each fragment is released and pushed in a random direction with a force of 2 to
				// 9, as the integer Range excludes 10.
				_chRg.isKinematic = false;
				_chRg.AddForceAtPosition ((UnityEngine.Random.onUnitSphere) * UnityEngine.Random.Range(2, 10), transform.position);
			}
		}
		// The callback runs at once, not after the pieces settle.
		if(onComplete != null)
			onComplete.Invoke ();
	}

	public void Gather(Action onComplete)
	{
		Debug.Log ("Gather!");
		// Any previous gather loop is stopped first so two never run together.
		StopAllCoroutines ();
		StartCoroutine (C_Gather ());
		// As with Blow, the callback runs at once, not after the pieces land.
		if(onComplete != null)
			onComplete.Invoke ();
	}

	IEnumerator C_Gather()
	{
		// Runs until stopped; each frame moves fragments 3 * deltaTime of the way home, so they
		// approach but never land exactly.
		while (true) {
			for (int i = 0; i < transform.childCount; i++) {
				var _chRg = transform.GetChild (i).GetComponent<Rigidbody> ();
				// A kinematic Rigidbody does not fight the lerp; Blow releases it again.
				if (_chRg != null)
					_chRg.isKinematic = true;
				transform.GetChild (i).localPosition = Vector3.Lerp (transform.GetChild (i).localPosition, fractureInitialPosition [transform.GetChild (i).gameObject], Time.deltaTime * 3f);
				transform.GetChild (i).localRotation = Quaternion.Slerp (transform.GetChild (i).localRotation, fractureInitialRotation [transform.GetChild (i).gameObject], Time.deltaTime * 3f);
			}
			yield return null;
		}
	}
}
