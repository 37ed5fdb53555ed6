using UnityEngine;

/// <summary>
/// The inventory panel; as its list's ReceiverOnSelection it equips the picked entry.
/// </summary>
public class UIInvetoryPlayer : MonoBehaviour
{
	[SerializeField]
	private GameObject root;
	[SerializeField]
	private GUIList list;

	public bool isVisible { get; private set; }

	void Start ()
	{
		root.SetActive (isVisible);
	}

	public void ToggleInventory ()
	{
		isVisible = !isVisible;
		root.SetActive (isVisible);
		if (isVisible)
			list.ForceUpdate2 (PlayerInventory.instance.items);
	}

	/// <summary>
	/// Sent by the list; the list is filled again, as equipping takes one from the inventory.
	/// </summary>
	void OnItemSelect (GUIListItem item)
	{
		PlayerInventory.instance.EquipItem (item.GetInternalLinkedObject () as dbInvItem);
		if (isVisible)
			list.ForceUpdate2 (PlayerInventory.instance.items);
	}
}
