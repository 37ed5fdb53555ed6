/*
 * Player component that dies on touching a death collider and records a checkpoint through the
 * manager on touching a checkpoint. Dying plays a sound and raises the static onPlayerDie event,
 * which the manager uses to respawn the player.
 */
using System;
using UnityEngine;

public class RobloxFPSPlayer : MonoBehaviour
{
	public static event Action onPlayerDie;

	public Vector3 lastCheckPoint;

	[SerializeField]
	private AudioClip dieSound;

	void OnControllerColliderHit(ControllerColliderHit hit)
	{

		RobloxDeathCollider deathCollider = hit.gameObject.GetComponent<RobloxDeathCollider>();
		RobloxCheckPoint cp = hit.gameObject.GetComponent<RobloxCheckPoint>();
		if(deathCollider != null)
		{
			Debug.Log("DIE?");
			Die();
		}
		else if (cp != null) {
			Singleton<RobloxManager>.instance.SaveCheckPOint();
		}
	}

	public void Die()
	{
		if (dieSound != null) {
			AudioSource.PlayClipAtPoint (dieSound, transform.position);
		}
		if (onPlayerDie != null) {
			onPlayerDie.Invoke ();
		}
	}

}
