/*
 * Shows an item's name on a label under root, which Start sets to match isVisible; Show opens it
 * and ignores null, and G_Close hides it.
 */
using UnityEngine;

/// <summary>
/// Shows a readable item's name until closed.
/// </summary>
public class UIReader : Singleton<UIReader>
{
	[SerializeField]
	private GameObject root;
	[SerializeField]
	private UILabel label;

	public bool isVisible { get; private set; }

	void Start ()
	{
		root.SetActive (isVisible);
	}

	public void Show (InventoryItem item)
	{
		if (item == null)
			return;
		label.text = item.name;
		isVisible = true;
		root.SetActive (true);
	}

	public void G_Close ()
	{
		isVisible = false;
		root.SetActive (false);
	}
}
