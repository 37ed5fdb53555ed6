/*
 * Holds the inventory item this pickup grants; picking it destroys this object.
 */
using UnityEngine;

public class CollectableItem : MonoBehaviour
{
	public InventoryItem itemToPick;

	public void PickItem ()
	{
		Destroy (gameObject);
	}

}
