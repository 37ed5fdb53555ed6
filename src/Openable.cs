/*
 * A door driven by an Animator's open and close triggers; each Open call toggles it and plays a
 * sound on its own AudioSource. When both lockPrefab and lockMountPoint are set, a lock is spawned
 * on the mount point. The door then toggles only while that lock's Activatable is on, and
 * otherwise the locked sound plays.
 */
using UnityEngine;

public class Openable : MonoBehaviour {

	[SerializeField]
	private Animator doorRootParent;

	public bool isActive = false;
	public AudioClip activateSound;
	public AudioClip deactivateSound;
	public AudioClip doorIsLockedSound;

	GameObject doorLocker = null;
	Activatable activatableLock = null;

	public GameObject lockPrefab;
	public Transform lockMountPoint;
	AudioSource audioSource = null;



	// Use this for initialization
	void Start ()
	{
		// The door's own AudioSource; one is added when it has none.
		audioSource = GetComponent<AudioSource> ();

		if (audioSource == null) {
			audioSource = gameObject.AddComponent<AudioSource> ();
		}
		if (audioSource != null) {
			audioSource.minDistance = 0.001f;
			audioSource.maxDistance = 0.5f;
		}

		if (lockPrefab != null && lockMountPoint != null) {
			doorLocker = Instantiate (lockPrefab, lockMountPoint.transform.position, lockMountPoint.transform.rotation);
			doorLocker.transform.SetParent (lockMountPoint, true);
			doorLocker.transform.localPosition = Vector3.zero;
			doorLocker.transform.localRotation = Quaternion.identity;
			doorLocker.transform.localScale = Vector3.one;
			activatableLock = doorLocker.GetComponent<Activatable> ();
			// The mount point is reparented under the door, keeping its world pose, so the lock
			// moves with the door.
			lockMountPoint.SetParent (transform, true);
		}

		// A door not marked active fires close at start, so the animation matches the flag.
		if(!isActive)
			doorRootParent.SetTrigger("close");
	}

	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Toggles the object.
	/// </summary>
	private void ToggleObject()
	{
		if (doorLocker != null) {
			if (activatableLock != null && activatableLock.IsObjectActive) {
				ProcessDoor ();
			} else
				AudioSource.PlayClipAtPoint (doorIsLockedSound, transform.position);
		}
		else ProcessDoor ();
	}

	/// <summary>
	/// This public entry skips the lock check; ToggleObject reaches it only when the door is
	/// unlocked or has no lock.
	/// </summary>
	public void ProcessDoor()
	{

		if (!isActive) {
			if(audioSource != null)
				audioSource.PlayOneShot (activateSound);
			doorRootParent.SetTrigger ("open");
		}
		else
		{
			if (audioSource != null)
				audioSource.PlayOneShot (deactivateSound);
			doorRootParent.SetTrigger ("close");
		}

		isActive = !isActive;

	}

	public void Open ()
	{
		ToggleObject ();
	}
}
