/*
 * Keeps a GUI object over a world target every LateUpdate. The target is projected with
 * Camera.main into viewport space, its visibility turns every child UIWidget on or off, and the
 * position plus offset is mapped back through the GUI camera with z set to 0. The GUI camera is
 * cached in Start from GUIHelperBasic.Instance.
 */
using UnityEngine;

//simple world space to screen space ( or gui )
public class GUIFollow : MonoBehaviour
{

	public bool IsVisible {get;set;}

	[SerializeField]
	private Transform target;

	/// <summary>
	/// Added in viewport units, where 1 spans the whole screen height or width.
	/// </summary>
	public Vector3 offset            = Vector3.up;

	[SerializeField]
	private bool   clampToScreen     = true;

	[SerializeField]
	private float  clampBorderSize   = 0.05f;

	Camera    cam;
	Transform camTransform;

	public Transform Target
	{
		set{target = value;}
		get{return target;}
	}

	void Start()
	{
		camTransform = GUIHelperBasic.Instance.guiCamera.transform;
		cam          = GUIHelperBasic.Instance.guiCamera;
	}
	
	void LateUpdate()
	{
		if (Target == null)
		{
			Debug.Log("No Target");
			return;
		}
		if (cam == null)
		{
			Debug.Log("No Camera");
			return;
		}
		Vector3 viewportPosition = Camera.main.WorldToViewportPoint (target.position);
		// Visible only when in front of the camera (z > 0) and strictly inside the 0..1 range on
		// both axes; a point exactly on the edge counts as hidden.
		bool visible = viewportPosition.z > 0 && viewportPosition.x > 0 && viewportPosition.x<1 && viewportPosition.y > 0  && viewportPosition.y <1;
		IsVisible = visible;

		var widgets = gameObject.GetComponentsInChildren<UIWidget>();
		foreach(var wg in widgets)
			wg.enabled=IsVisible;



		var viewpoint = cam.ViewportToWorldPoint (viewportPosition + offset);
		viewpoint.z = 0;
		transform.position = viewpoint;

	}

}
