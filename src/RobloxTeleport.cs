/*
 * When a collider with a RobloxFPSPlayer enters this trigger, it is moved to the teleport point's
 * position and rotation.
 */
using UnityEngine;

public class RobloxTeleport : MonoBehaviour
{
	[SerializeField]
	private Transform teleportPoint;

	void OnTriggerEnter(Collider other)
	{
		if (other.GetComponent<RobloxFPSPlayer>() != null) {
			if (teleportPoint != null) {
				other.gameObject.transform.position = teleportPoint.transform.position;
				other.gameObject.transform.rotation = teleportPoint.transform.rotation;
			}
		}
	}
}
