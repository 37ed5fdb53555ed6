using UnityEngine;

/// <summary>
/// A patrol point paired with an animation name.
/// </summary>
[System.Serializable]
public class AIPoint
{
	public Transform transform;
	public string animationName;
}

/// <summary>
/// Each frame the AI object is held at the disable point while the check object is active in the
/// hierarchy.
/// </summary>
public class CampAIController : MonoBehaviour
{
	public GameObject aiObject;
	public Transform disablePositionPoint;
	public GameObject activeAiCheckGameObject;

	// Use this for initialization
	void Start ()
	{

	}

	// Update is called once per frame
	void Update ()
	{
		if (activeAiCheckGameObject.activeInHierarchy) {
			aiObject.transform.position = disablePositionPoint.position;
		}
	}
}
