using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Data items are kept in Resources under "DB".
/// </summary>
public static class DB
{
	public static T[] GetDBItems<T> () where T : DBItem
	{
		return Resources.LoadAll<T> ("DB");
	}

	public static T[] ConvertToArray<T> (IEnumerable<T> items)
	{
		return items.ToArray ();
	}
}
