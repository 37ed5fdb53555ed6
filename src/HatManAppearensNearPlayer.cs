/*
 * Holds serialized references to a player controller and an enemy prefab; its Start and Update
 * bodies are empty.
 */
using UnityEngine;

public class HatManAppearensNearPlayer : MonoBehaviour {

	[SerializeField]
	private EpicCitadelControl player;

	[SerializeField]
	private GameObject enemyPrefab;

	void Start () {
	
	}

	void Update () {
	
	}
}
