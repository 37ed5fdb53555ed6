/*
 * Helpers for NGUI objects. ForceUpdateSprite assigns an atlas and sprite name and then calls the
 * sprite's Update. The two position methods map an object between camera spaces. They project its
 * position to the screen with the camera rendering its own layer, then unproject it with the
 * camera rendering the other object's layer. PositionToWord moves the object to the result;
 * GetGameObjectWorldPosition only returns it.
 */
using UnityEngine;

public static class NGUIExtentions {
	public static void ForceUpdateSprite(this UISprite sprite, NGUISpriteInfo info) {
		sprite.atlas = info.mAtlas;
		sprite.spriteName = info.mSpriteName;
		sprite.Update();
	}

	public static void PositionToWord(this GameObject thisObject, GameObject objectInTargetSpace) {
		Camera cameraObjectAtScreen = NGUITools.FindCameraForLayer(thisObject.layer);
		Camera cameraTargetExternalObject = NGUITools.FindCameraForLayer(objectInTargetSpace.layer);

		Vector3 screenpos = cameraObjectAtScreen.WorldToScreenPoint(thisObject.transform.position);
		// The screen point's z (the depth from the first camera) is reused as the depth in front
		// of the second camera.
		Vector3 pos = cameraTargetExternalObject.ScreenToWorldPoint(screenpos);
		thisObject.transform.position = pos;
	}

	public static Vector3 GetGameObjectWorldPosition(this GameObject thisObject, GameObject objectInTargetSpace) {
		Camera cameraObjectAtScreen = NGUITools.FindCameraForLayer(thisObject.layer);
		Camera cameraTargetExternalObject = NGUITools.FindCameraForLayer(objectInTargetSpace.layer);

		Vector3 screenpos = cameraObjectAtScreen.WorldToScreenPoint(thisObject.transform.position);
		Vector3 pos = cameraTargetExternalObject.ScreenToWorldPoint(screenpos);

		return pos;
	}
}
