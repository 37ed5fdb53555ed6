/*
 * A switch that flips isActive on each use, plays the on or off sound, spawns a two-second effect
 * when turning on, and copies the new state onto a linked object; as a lock it counts as completed
 * while on.
 */
using UnityEngine;

public class Activatable : MonoBehaviour, ILockable {

	public bool isActive = false;
	public AudioClip activateSound;
	public AudioClip deactivateSound;
	public InventoryItem itemToActivateSwitch;

	public GameObject objectToActivate;

	public bool DestroyItemAfterUse = false;

	public GameObject activation_effect_Prefab;


	public bool IsObjectActive
	{
		get
		{
			return isActive;
		}
	}

	/// <summary>
	/// As a lock: completed while the switch is on.
	/// </summary>
	public bool IsCompleted()
	{
		return isActive;
	}

	/// <summary>
	/// Only ever turns the switch on; calling it while it is already on does nothing.
	/// </summary>
	public void Complete()
	{
		if (!isActive)
			UseSwitch ();
	}

	void Start ()
	{
		if (objectToActivate != null)
			objectToActivate.SetActive (isActive);
	}

	/// <summary>
	/// Use the switch.
	/// </summary>
	public void UseSwitch()
	{
		ToggleObject ();
	}

	/// <summary>
	/// Toggles the object.
	/// </summary>
	private void ToggleObject()
	{

		if (!isActive)
			AudioSource.PlayClipAtPoint (activateSound, transform.position);
		else
			AudioSource.PlayClipAtPoint (deactivateSound, transform.position);

		if (!isActive && activation_effect_Prefab != null) {
			GameObject effect = Instantiate (activation_effect_Prefab, transform.position, transform.rotation);
			Destroy (effect, 2f);
		}

		isActive = !isActive;

		if (objectToActivate != null)

			objectToActivate.SetActive (isActive);

		// This runs after the toggle, so the sound, the effect and the linked object change still
		// happen before the switch is destroyed.
		if (DestroyItemAfterUse)
			DestroyObject (gameObject);
	}

}
