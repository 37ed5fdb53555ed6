/*
 * Main menu: requests an interstitial or video on start; G_StartGame starts the scenario and swaps
 * to the game frame.
 */
using UnityEngine;

public class UIMainFrame : MonoBehaviour
{
	public GameObject gameFrame;

	void Start()
	{
		Singleton<AppodealManagerScript>.instance.showInterstitialOrVideo();
	}

	public void G_StartGame()
	{
		Singleton<ScenarioTracker>.instance.StartScenatio();
		gameFrame.SetActive(true);
		gameObject.SetActive(false);
	}

}
