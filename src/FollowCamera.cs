using UnityEngine;

/// <summary>
/// Keeps the camera at a world offset from the target, looking at it.
/// </summary>
public class FollowCamera : MonoBehaviour
{
	public GameObject target;
	public Vector3 offset = new Vector3 (0f, 2f, -4f);

	void LateUpdate ()
	{
		if (target == null)
			return;
		transform.position = target.transform.position + offset;
		transform.LookAt (target.transform);
	}
}
