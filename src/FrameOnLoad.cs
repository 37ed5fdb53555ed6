/*
 * Creates every frame in additionalFrames each time the GUI helper raises onGuiCleared, but only
 * while this component is enabled.
 */
using UnityEngine;

public class FrameOnLoad : MonoBehaviour 
{
	[SerializeField]
	NGUIFrameInfo[] additionalFrames;

	void OnModulesLoaded()
	{
		foreach (var f in additionalFrames) 
			NGUIFrame.CreateFrame(f);
			
	}

	void OnEnable()
	{
		GUIHelperBasic.onGuiCleared += OnModulesLoaded;
	}

	void OnDisable()
	{
		// Unsubscribing here stops the static event from calling into a disabled or destroyed
		// object.
		GUIHelperBasic.onGuiCleared -= OnModulesLoaded;
	}

}
