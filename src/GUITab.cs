/*
 * One NGUI tab: its content starts shown only when isDefault is set, and Show asks the parent
 * GUITabView to hide every tab before activating this one and calling OnShow.
 */
using UnityEngine;

//controlling my tabs ( using NGUI )
public class GUITab : MonoBehaviour 
{
	public bool isDefault = false;
	public int index;

	[SerializeField]
	GameObject contentRoot;

	[SerializeField]
	GUITabView controller;

	void Start()
	{
		// Replaces any serialized controller with the nearest GUITabView above, which is null when
		// none is found.
		controller = GetComponentInParent<GUITabView>();
		contentRoot.SetActive(isDefault);
	}

	public void Show(object _arg)
	{
		// Hiding all first and activating afterwards keeps this tab visible even if HideAllTabs
		// also hides it.
		controller.HideAllTabs();
		contentRoot.SetActive(true);
		OnShow(_arg);
	}

	public void Hide(object _arg)
	{
		contentRoot.SetActive(false);
		OnHide(_arg);
	}

	public virtual void OnShow(object arg)
	{
	}

	public virtual void OnHide(object arg)
	{

	}
}
