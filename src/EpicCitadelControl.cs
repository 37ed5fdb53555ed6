using UnityEngine;

/// <summary>
/// Walks the player by the "Horizontal"/"Vertical" axes in its own facing and lets it fall.
/// </summary>
[RequireComponent(typeof(CharacterController))]
public class EpicCitadelControl : MonoBehaviour
{
	public float speed = 5f;
	public float gravity = 20f;
	public float jumpSpeed = 8f;

	private CharacterController controller;
	private float verticalSpeed;

	void Awake ()
	{
		controller = GetComponent<CharacterController> ();
	}

	void Update ()
	{
		Vector3 move = transform.TransformDirection (new Vector3 (Input.GetAxis ("Horizontal"), 0f, Input.GetAxis ("Vertical"))) * speed;
		// Standing still on the ground keeps the fall from building up.
		if (controller.isGrounded && verticalSpeed < 0f)
			verticalSpeed = 0f;
		verticalSpeed -= gravity * Time.deltaTime;
		move.y = verticalSpeed;
		controller.Move (move * Time.deltaTime);
	}

	public void Jump ()
	{
		if (controller.isGrounded)
			verticalSpeed = jumpSpeed;
	}
}
