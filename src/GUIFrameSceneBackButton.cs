/*
 * Returns to scene index 0: first the static onBackToMainScene event is raised, then the scene is
 * loaded through LevelLoaderModule or Application.LoadLevel, depending on useLevelLoader.
 */
using System;
using UnityEngine;

public class GUIFrameSceneBackButton : NGUIFrameContext {
	public static event Action onBackToMainScene;

	[SerializeField]
	private bool useLevelLoader = false;

	public void G_BackToScene() {
		if(onBackToMainScene != null)
			onBackToMainScene();


		if(useLevelLoader)
			LevelLoaderModule.Instance.LoadLevel(0);
		else
			Application.LoadLevel(0);
	}
}
