using UnityEngine;

/// <summary>
/// Counts the pages the player holds.
/// </summary>
public class MainQuestTracker : Singleton<MainQuestTracker>
{
	/// <summary>
	/// The summed counts of inventory items that are readable.
	/// </summary>
	public int CurrentPageCount
	{
		get
		{
			int pages = 0;
			if (PlayerInventory.instance != null)
				foreach (dbInvItem i in PlayerInventory.instance.items) {
					InventoryItem info = PlayerInventory.GetItemInfo (i.name);
					if (info != null && info.isReadable)
						pages += i.count;
				}
			return pages;
		}
	}
}
