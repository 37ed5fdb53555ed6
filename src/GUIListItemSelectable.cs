/*
 * On a mouse click, sends OnItemSelect up the hierarchy with this object's GUIListItem, which may
 * be null, so a parent GUIList can record the selection.
 */
using UnityEngine;

public class GUIListItemSelectable : MonoBehaviour 
{
	void OnMouseDown()
	{
		transform.SendMessageUpwards("OnItemSelect",GetComponent<GUIListItem>(),SendMessageOptions.DontRequireReceiver);
	}
}
