/*
 * Button handler that forwards to GUIHelperBasic.Instance.GoBack.
 */
using UnityEngine;

public class GUIFrameBackButton : MonoBehaviour {
	void G_InstantBack() {
		GUIHelperBasic.Instance.GoBack();
	}
}
