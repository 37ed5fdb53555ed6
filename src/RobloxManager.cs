using GameAnalyticsSDK;
using UnityEngine;

/// <summary>
/// Spawns and respawns the player, moving the main camera onto each new instance and tracking the
/// respawn point.
/// </summary>
public class RobloxManager : Singleton<RobloxManager>
{
	[SerializeField]
	private Animator playerAnimator;
	[SerializeField]
	private CharacterController charController;

	private Vector3 lastcheckPoint;

	public EpicCitadelControl playerController
	{
		get { return currentPlayer.GetComponent<EpicCitadelControl>(); }
	}
	public GameObject playerPrefab;
	private GameObject currentPlayer;
	[SerializeField]
	private Transform startPoint;

	public bool isCameraAttachedToPlayer = true;
	public bool beginFromStart = true;

	void OnEnable()
	{
		RobloxFPSPlayer.onPlayerDie += OnPlayerDie;
	}

	void OnDisable()
	{
		RobloxFPSPlayer.onPlayerDie -= OnPlayerDie;
	}

	void Start ()
	{
		GameAnalytics.Initialize ();
	}

	void OnPlayerDie()
	{
		// Equipment is dequipped before the player object is replaced, so the held item goes back
		// to the inventory.
		if (currentPlayer != null) {
			RobloxPlayerEuipment equipment = currentPlayer.GetComponent<RobloxPlayerEuipment> ();
			if (equipment != null && equipment.objectInHands != null)
				equipment.Dequip ();
		}
		// With beginFromStart set, checkpoints are recorded but never used for respawn.
		if (beginFromStart)
			SpawnPlayer (startPoint.position);
		else
			SpawnPlayer (lastcheckPoint);

		Singleton<AppodealManagerScript>.instance.showFinishInterstitial();
	}

	public void saveLastCheckPoint(Vector3 p)
	{
		lastcheckPoint = p;
	}

	public void StartGame()
	{
		GameAnalytics.NewDesignEvent ("Game Started!");
		// Both lines store the same value; the spawn below stores it again.
		lastcheckPoint = startPoint.position;
		saveLastCheckPoint (startPoint.position);
		SpawnPlayer(startPoint.position);
	}
	void Update()
	{
	}

	public void SpawnPlayer(Vector3 point)
	{
		// This destroys whatever camera is tagged main at once; a camera parented to the old player
		// would go down with it anyway, and the lines below expect another one to be main afterwards.
		if(Camera.main != null)
			DestroyImmediate(Camera.main.gameObject);
		
		var existingPlayer = FindObjectOfType<RobloxFPSPlayer> ();
		currentPlayer = existingPlayer != null ? existingPlayer.gameObject : null;
		if (currentPlayer != null) {
			Destroy (currentPlayer);
		}
		// Spawned two units above the point so the controller does not start inside the floor.
		currentPlayer = Instantiate(playerPrefab, point + Vector3.up * 2f, Quaternion.identity);
		currentPlayer.GetComponent<EpicCitadelControl> ().enabled = true;

		if (isCameraAttachedToPlayer) {
			Camera.main.transform.SetParent (currentPlayer.transform);
		} else {
			Camera.main.transform.SetParent(null);
			if (Camera.main.GetComponent<FollowCamera>() != null)
				Camera.main.GetComponent<FollowCamera>().target = currentPlayer;
		}

		playerAnimator = currentPlayer.GetComponentInChildren<Animator>();
		charController = currentPlayer.GetComponent<CharacterController>();

		// The checkpoint becomes the spawn point itself, not the raised position.
		saveLastCheckPoint (point);
	}

	public void SaveCheckPOint ()
	{
		lastcheckPoint = currentPlayer.transform.position;
	}
}
