/*
 * On touching a door, calls its Open if the door is closed, and two seconds later calls Open again
 * on the last door touched if it is still open.
 */
using UnityEngine;

public class DoorTrigger : MonoBehaviour
{

	private Openable door;
	void OnCollisionEnter(Collision collision)
	{
		var door = collision.gameObject.GetComponent<Openable> ();
		if (door != null) {
			this.door = door;
			if (!this.door.isActive)
				this.door.Open ();
			Invoke ("LastDoorClose", 2f);
		}
	}

	private void LastDoorClose()
	{
		if (this.door != null && door.isActive)
			this.door.Open ();
	}
}
