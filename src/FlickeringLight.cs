/*
 * Repeatedly switches the light off for a random time of up to half a second, then on for one
 * frame. It uses the container object when one is set and this object's Light component otherwise.
 */
using System.Collections;
using UnityEngine;

public class FlickeringLight : MonoBehaviour
{
	public GameObject lighgtContainer;

	// Use this for initialization
	void Start () {
		StartCoroutine (C_flick ());
	}

	IEnumerator C_flick()
	{
		while (true) {
			if (lighgtContainer == null) {
				Light _l = GetComponent<Light> ();
				if (_l != null)
					_l.enabled = false;
			} else
				lighgtContainer.SetActive (false);
			yield return new WaitForSeconds (Random.Range (0f, 0.5f));
			if (lighgtContainer == null) {
				Light _l = GetComponent<Light> ();
				if (_l != null)
					_l.enabled = true;
			} else
				lighgtContainer.SetActive (true);
			
			yield return null;
		}
	}

}
