/*
 * In-game HUD that finds the player controller lazily, then each frame sets the use, collect and
 * dequip buttons from inventory look state and the held object, toggles the cross and shows the
 * page count; G_ handlers forward button presses.
 */
using UnityEngine;

public class UIGameFrame : MonoBehaviour
{
	[SerializeField]
	private UICrossInfo cross;

	[SerializeField]
	private UIInvetoryPlayer playerInventory;

	[SerializeField]
	private UILabel interactItemTitle;
	[SerializeField]
	private UILabel storyLabel;
	[SerializeField]
	private UILabel dialogAnswer;

	[SerializeField]
	private UILabel labelCount;

	[SerializeField]
	private Transform interactionPopup;

	[SerializeField]
	private GameObject useButton;
	[SerializeField]
	private GameObject collectButton;

	[SerializeField]
	private GameObject dequipButton;

	EpicCitadelControl player;
	RobloxPlayerEuipment equipment;

	void Start()
	{
	}

	void Update()
	{
		if (player == null )
		{
			player = GameObject.FindObjectOfType<EpicCitadelControl>();

			if(player !=null)
				equipment = player.GetComponent<RobloxPlayerEuipment>();

			// Returning here skips all button updates until a controller exists, since they read
			// its equipment.
			if (player == null)
				return;
		}

		bool collectable = PlayerInventory.instance != null && PlayerInventory.instance.IsLookingOnCollectable;
		// Use covers usable, openable and readable targets; both flags stay false without an
		// inventory singleton.
		bool useable = PlayerInventory.instance != null && (PlayerInventory.instance.IsLookingOnUsable || PlayerInventory.instance.IsLookingOnOpenable || PlayerInventory.instance.IsLookingOnReadable);

		useButton.SetActive(useable);
		collectButton.SetActive(collectable);

		dequipButton.SetActive(equipment.objectInHands != null);

		bool showCross = !playerInventory.isVisible && !UIReader.instance.isVisible;
		// Scaling to zero hides the cross without deactivating it; it shows only when neither
		// inventory nor reader is visible.
		cross.transform.localScale = showCross? Vector3.one :Vector3.zero;

		if (MainQuestTracker.instance != null)
		{
			labelCount.text = string.Format("x{0}",MainQuestTracker.instance.CurrentPageCount);
			labelCount.Update();
		}
	}

	public void G_Jump()
	{
		// Re-reads the controller from the manager singleton, replacing the one found in Update,
		// before jumping.
		player = Singleton<RobloxManager>.instance.playerController;
		player.Jump();
	}

	public void G_Interact()
	{
		PlayerInventory.instance.InteractWithCurrentObject();
	}

	public void G_Collect()
	{
		if (PlayerInventory.instance.currentLookingObject != null)
		{
			PlayerInventory.instance.TryPickCurrentItem();
		}
	}

	public void G_ShowInventory()
	{
		playerInventory.ToggleInventory();
	}

	public void G_Dequip()
	{
		equipment.Dequip();
	}

	public void G_FinishInteract()
	{

	}

	public void ShowInteractionPopup(Entity entity)
	{

	}

	public void HideInteractionPopup()
	{

	}
}
