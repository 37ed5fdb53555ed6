/*
 * Tracks what the player holds. SetObject mounts an instance at mountPoint with physics and its
 * collider off, EuipItem records a single-count copy of the item, and Dequip clears the mount and
 * returns the recorded item to the inventory.
 */
using UnityEngine;

public class RobloxPlayerEuipment : MonoBehaviour
{
	public Transform mountPoint;
	public GameObject objectInHands;
	public dbInvItem itemInHands { get; set; }

	void Start()
	{
		itemInHands = null;
		objectInHands = null;
		mountPoint.Clear ();
	}


	public void EuipItem(dbInvItem euipedItem)
	{
		itemInHands = new dbInvItem () {
			name = euipedItem.name,
			count = 1
		};
	}

	public void Dequip()
	{
		
		objectInHands = null;
		mountPoint.Clear ();
		PlayerInventory.instance.AddItem (itemInHands);
		itemInHands = null;
	}

	internal void SetObject(GameObject inst)
	{
		Rigidbody rg = inst.GetComponent<Rigidbody> ();
		if (rg != null) {
			rg.isKinematic = true;
		}
		Collider col = inst.GetComponent<Collider> ();
		if (col != null)
			col.enabled = false;
		inst.transform.SetParent (mountPoint);

		objectInHands = inst;
		objectInHands.transform.localPosition = Vector3.zero;
		objectInHands.transform.localRotation = Quaternion.identity;
	}
}
