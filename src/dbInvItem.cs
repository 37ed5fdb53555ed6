using System;

/// <summary>
/// An inventory entry: the InventoryItem's name and how many are held.
/// </summary>
[Serializable]
public class dbInvItem
{
	public string name;
	public int count;
}
