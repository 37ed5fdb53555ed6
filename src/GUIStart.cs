/*
 * Creates the frame configured in onLoadFrame once, when the component starts.
 */
using UnityEngine;

public class GUIStart : MonoBehaviour {
	[SerializeField] private NGUIFrameInfo onLoadFrame;

	void Start() {
		NGUIFrame.CreateFrame(onLoadFrame);
	}
}
