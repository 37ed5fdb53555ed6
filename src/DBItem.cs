using UnityEngine;

/// <summary>
/// A data item whose prefabs live in Resources at key + "/" + name.
/// </summary>
public class DBItem : ScriptableObject
{
	/// <summary>
	/// Returns a new instance of the prefab, or null when there is none.
	/// </summary>
	public GameObject Create (string key = "Prefab")
	{
		GameObject prefab = Resources.Load<GameObject> (key + "/" + name);
		return prefab != null ? Instantiate (prefab) : null;
	}

	public T Create<T> (string key) where T : Component
	{
		GameObject go = Create (key);
		return go != null ? go.GetComponent<T> () : null;
	}
}
