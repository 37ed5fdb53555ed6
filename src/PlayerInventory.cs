using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's items and the actions on the object in sight.
/// </summary>
public class PlayerInventory : Singleton<PlayerInventory>
{
	public List<dbInvItem> items = new List<dbInvItem> ();

	/// <summary>
	/// The object of PlayerLookController's current Entity, or null.
	/// </summary>
	public GameObject currentLookingObject
	{
		get
		{
			PlayerLookController look = PlayerLookController.instance;
			Entity e = look != null ? look.CurrentEntity : null;
			return e != null ? e.gameObject : null;
		}
	}

	public bool IsLookingOnCollectable { get { return LookedAt<CollectableItem> () != null; } }
	public bool IsLookingOnUsable { get { return LookedAt<Activatable> () != null; } }
	public bool IsLookingOnOpenable { get { return LookedAt<Openable> () != null; } }
	public bool IsLookingOnReadable { get { return LookedAt<Readable> () != null; } }

	private T LookedAt<T> () where T : Component
	{
		GameObject go = currentLookingObject;
		return go != null ? go.GetComponent<T> () : null;
	}

	/// <summary>
	/// The InventoryItem of that name among the data items, or null.
	/// </summary>
	public static InventoryItem GetItemInfo (string itemName)
	{
		return Array.Find (DB.GetDBItems<InventoryItem> (), i => i.name == itemName);
	}

	/// <summary>
	/// Stacks by name; an item that canBeOne is held at most once.
	/// </summary>
	public void AddItem (dbInvItem item)
	{
		if (item == null)
			return;
		dbInvItem held = items.Find (i => i.name == item.name);
		if (held == null)
			items.Add (held = new dbInvItem { name = item.name });
		held.count += item.count;
		InventoryItem info = GetItemInfo (item.name);
		if (info != null && info.canBeOne)
			held.count = Mathf.Min (held.count, 1);
	}

	public void AddInventoryItem (InventoryItem item, int count = 1)
	{
		if (item != null)
			AddItem (new dbInvItem { name = item.name, count = count });
	}

	public void TryPickCurrentItem ()
	{
		CollectableItem collectable = LookedAt<CollectableItem> ();
		if (collectable == null)
			return;
		InventoryItem item = collectable.itemToPick;
		AddInventoryItem (item);
		collectable.PickItem ();
		if (item != null && item.isFinalItem && ScenarioTracker.instance != null)
			ScenarioTracker.instance.EndScenario ();
	}

	public void InteractWithCurrentObject ()
	{
		Openable door = LookedAt<Openable> ();
		Activatable sw = LookedAt<Activatable> ();
		Readable readable = LookedAt<Readable> ();
		if (door != null)
			door.Open ();
		else if (sw != null)
			UseSwitch (sw);
		else if (readable != null && UIReader.instance != null)
			UIReader.instance.Show (readable.textContinerItem);
	}

	/// <summary>
	/// A switch that needs an item works only while the player holds it; a destroyAfterUse item
	/// is used up, not returned to the inventory.
	/// </summary>
	private void UseSwitch (Activatable sw)
	{
		InventoryItem need = sw.itemToActivateSwitch;
		if (need == null) {
			sw.UseSwitch ();
			return;
		}
		RobloxPlayerEuipment equipment = FindObjectOfType<RobloxPlayerEuipment> ();
		if (equipment == null || equipment.itemInHands == null || equipment.itemInHands.name != need.name)
			return;
		sw.UseSwitch ();
		if (need.destroyAfterUse) {
			// The held object is under the mount, so clearing the mount destroys it.
			equipment.objectInHands = null;
			equipment.mountPoint.Clear ();
			equipment.itemInHands = null;
		}
	}

	/// <summary>
	/// Takes one of an equipable entry from the inventory into the player's hands, putting back
	/// what was held.
	/// </summary>
	public void EquipItem (dbInvItem entry)
	{
		InventoryItem info = entry != null ? GetItemInfo (entry.name) : null;
		RobloxPlayerEuipment equipment = FindObjectOfType<RobloxPlayerEuipment> ();
		if (info == null || !info.canBeEuqiped || equipment == null)
			return;
		dbInvItem held = items.Find (i => i.name == entry.name);
		if (held == null || held.count < 1)
			return;
		if (equipment.itemInHands != null || equipment.objectInHands != null)
			equipment.Dequip ();
		if (--held.count == 0)
			items.Remove (held);
		equipment.EuipItem (held);
		GameObject inst = info.Create ("Prefab");
		if (inst != null)
			equipment.SetObject (inst);
	}
}
