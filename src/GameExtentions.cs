/*
 * Extension methods for dragging objects, plus Clear, which destroys a transform's children.
 * StartDragObject stores the object, the camera that renders its layer and a dragging flag in
 * static fields. UpdateDragging moves the object under a screen point while that flag is set, and
 * StopDragging resets all four fields. Because the state is static, only one drag is tracked at a
 * time.
 */
using UnityEngine;

public static class GameExtentions {
	public static float draggingDistance;
	public static bool isObjectDragging;
	public static GameObject draggingGameObject;
	public static Camera objectSpaceCamera;

	public  static void StartDragObject(this GameObject this_obj) {
		objectSpaceCamera = NGUITools.FindCameraForLayer(this_obj.layer);
		draggingGameObject = this_obj;
		isObjectDragging = true;
	}

	public static void UpdateDragging(this GameObject this_obj, Vector2 inputscreenpos) {
		if(isObjectDragging) {
			Ray TempRay = objectSpaceCamera.ScreenPointToRay(inputscreenpos);
			// The distance to the camera is measured again on each call, so the object stays at
			// the same range along the new ray; restoring z below limits the move to X and Y.
			draggingDistance = Vector3.Distance (this_obj.transform.position, objectSpaceCamera.transform.position);
			Vector3 TempPos = TempRay.GetPoint (draggingDistance);
			TempPos.z = this_obj.transform.position.z;
			this_obj.transform.position = TempPos;
		}
	}


	/// <summary>
	/// Destroys every child; they stay under the transform until the end of the frame.
	/// </summary>
	public static void Clear(this Transform this_transform) {
		foreach (Transform child in this_transform)
			GameObject.Destroy (child.gameObject);
	}

	public static  void StopDragging(this GameObject this_obj) {
		draggingDistance = 0;
		isObjectDragging = false;
		draggingGameObject = null;
		objectSpaceCamera = null;
	}

}
