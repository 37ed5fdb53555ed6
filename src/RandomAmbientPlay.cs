/*
 * An endless coroutine, started from Start, runs while clips are present. It picks a random clip
 * and a point within one unit around this object, waits up to five seconds, plays the clip there
 * at a volume of 0.3 to 1, and waits out its length.
 */
using System.Collections;
using UnityEngine;

public class RandomAmbientPlay : MonoBehaviour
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
				// Clips play at the object's height, within one unit horizontally.
				Vector3 offset = new Vector3 (pr.x, 0f, pr.y);
				Vector3 pos = transform.position + offset;
				AudioClip cl = clips [Random.Range (0, clips.Length)];
				yield return new WaitForSeconds (Random.Range (0f, 5f));
				AudioSource.PlayClipAtPoint (cl, pos, Random.Range (0.3f, 1f));
				yield return new WaitForSeconds (cl.length);
			}
			yield return null;
		}
	}
}
