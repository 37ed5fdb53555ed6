/*
 * Keeps the name of the last clicked button under a PlayerPrefs key, and in Start finds the object
 * with that name again. Each LateUpdate then eases that object's Y toward the Y of _height. The
 * key is emptied when the application quits.
 */
using UnityEngine;

public class GUIButtonPanelContext : NGUIFrameContext {
	[SerializeField]
	private Transform _height;

	[SerializeField]
	private GameObject buttonObj;

	[SerializeField]
	private string constructionScene = "ConstructionScene";

	public void RememberButtonClecked(GameObject go) {
		PlayerPrefs.SetString("ClickeButton", go.name);
	}

	private void Start() {
		var butName = PlayerPrefs.GetString("ClickeButton", string.Empty);

		// An empty string is the default, meaning no button was stored.
		if(!butName.Equals(string.Empty))
			buttonObj = GameObject.Find(butName);
	}

	void LateUpdate() {
		if(buttonObj == null) return;

		var pos = buttonObj.transform.position;
		pos.y = _height.position.y;
		// The factor deltaTime * 4 covers about 0.067 of the remaining gap per frame at 60 fps, so
		// the button approaches the target height without overshooting.
		buttonObj.transform.position =Vector3.Lerp(buttonObj.transform.position, pos, Time.deltaTime * 4);
	}

	public void G_LoadConstructionScene() {
		Application.LoadLevel(constructionScene);
	}

	public void OnApplicationQuit() {
		PlayerPrefs.SetString("ClickeButton", string.Empty);
	}
}
