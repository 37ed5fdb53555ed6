using UnityEngine;

/// <summary>
/// The live T of the scene, found on first use and found again once the cached one is destroyed.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T cached;

	public static T instance
	{
		get
		{
			if (cached == null)
				cached = FindObjectOfType<T> ();
			return cached;
		}
	}
}
