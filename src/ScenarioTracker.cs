/*
 * Runs the intro and outro sequences with DOTween. StartScenatio hides the enemy at its spawn
 * point, flies the camera for fifteen seconds, blows the fragments apart, grows the enemy back to
 * full scale and starts the game. EndScenario shows game over, flies the camera to the end point
 * and then gathers the fragments.
 */
using DG.Tweening;
using GameAnalyticsSDK;
using UnityEngine;

public class ScenarioTracker : Singleton<ScenarioTracker>
{

	public GameObject disableAfterStart;

	public Transform startScenarioCameraPoint;
	public Transform endScenarioCameraPoint;

	public BreakableFactured scenarioThing;
	public GameObject enemyHolder;

	public Transform enemyPoint;
	public Transform endEnemyPoint;

	public UIGameOverFrame gameOver;

	public void StartScenatio ()
	{
		gameOver.Hide ();
		Vector3 initialScale = enemyHolder.transform.localScale;
		enemyHolder.transform.localScale = Vector3.zero;
		enemyHolder.transform.position = enemyPoint.position;
		// This matches the position set just above, so the chaser returns to this point after
		// catching the player.
		enemyHolder.GetComponent<Chaser> ().SetInitialPosition (enemyPoint.position);
		Camera.main.transform.DORotateQuaternion (startScenarioCameraPoint.rotation, 15f);
		Camera.main.transform.DOMove (startScenarioCameraPoint.position, 15f).OnComplete (() => {
			scenarioThing.Blow(() => {
				enemyHolder.SetActive (true);
				enemyHolder.transform.DOScale (initialScale, 2f).OnComplete (() => {
					disableAfterStart.SetActive(false);

					RobloxManager.instance.StartGame ();

				});
			});
		});
	}

	public void EndScenario()
	{
		gameOver.Show ();
		disableAfterStart.SetActive(true);
		StopAllCoroutines ();
		Camera.main.GetComponent<FollowCamera> ().enabled = false;
		Camera.main.transform.DORotateQuaternion (endScenarioCameraPoint.rotation, 5f);
		Camera.main.transform.DOMove (endScenarioCameraPoint.position, 5f).OnComplete (() => {
			Debug.Log ("Gather thing");
			scenarioThing.Gather (null);
		});
	}

	// Update is called once per frame
	void Update () {
	
	}
}
