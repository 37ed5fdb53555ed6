using UnityEngine;

/// <summary>
/// The parent of a group of GUITabs.
/// </summary>
public class GUITabView : MonoBehaviour
{
	public void HideAllTabs ()
	{
		foreach (GUITab tab in GetComponentsInChildren<GUITab> ())
			tab.Hide (null);
	}
}
