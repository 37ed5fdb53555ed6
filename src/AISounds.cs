/*
 * Runs an endless coroutine, started from Start, that picks a random clip, waits up to five
 * seconds, plays it at this object's position and then waits out the clip's length.
 */
using UnityEngine;
using System.Collections;

public class AISounds : MonoBehaviour
{
	[SerializeField]
	private AudioClip[] clips;
	private AudioSource aSource;

	// Use this for initialization
	void Start ()
	{
		aSource = GetComponent<AudioSource> ();
		StartCoroutine (C_PlayRandomClipAtRandomPos ());
	}

	IEnumerator C_PlayRandomClipAtRandomPos()
	{
		while (true) {
			if (clips.Length > 0) {
				Vector2 pr = Random.insideUnitCircle;
				Vector3 offset = new Vector3 (pr.x, transform.position.y, pr.y);
				Vector3 pos = transform.position;
				AudioClip cl = clips [Random.Range (0, clips.Length)];
				yield return new WaitForSeconds (Random.Range (0f, 5f));
				AudioSource.PlayClipAtPoint (cl, pos, Random.Range (0.3f, 1f));
				yield return new WaitForSeconds (cl.length);
			}
			// With an empty array the loop only yields once per frame.
			yield return null;
		}
	}
}
