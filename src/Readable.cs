/*
 * Links an object to an inventory item through textContinerItem.
 */
using UnityEngine;

public class Readable : MonoBehaviour {

	public InventoryItem textContinerItem;
}
