/*
 * Game-over panel hidden on start; Show swaps the game screen for it, and G_Quit exits the
 * application.
 */
using UnityEngine;

public class UIGameOverFrame : MonoBehaviour
{
	public GameObject root;
	public GameObject gameScreen;

	void Start()
	{
		Hide();
	}

	void Update()
	{

	}

	public void G_Quit()
	{
		Application.Quit();
	}

	public void Hide()
	{
		root.SetActive(false);
	}

	public void Show()
	{
		gameScreen.SetActive(false);
		root.SetActive(true);
	}
}
