/*
 * Extends DBItem with usage flags and a linked item to interact with.
 */
using UnityEngine;

public class InventoryItem : DBItem
{
	public bool canBeEuqiped;
	public bool canBeOne;
	public bool destroyAfterUse;
	public InventoryItem itemToInteract;
	public bool isReadable;
	public bool isFinalItem;
}
