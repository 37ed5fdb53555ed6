/*
 * List entry that stores the object last given to ForceUpdate and passes it to UpdateItem, which
 * does nothing here so subclasses can fill in their visuals.
 */
using UnityEngine;

//simple ngui content flow item
public class GUIListItem : MonoBehaviour 
{
    private object internalObjectLink;

    public object GetInternalLinkedObject() { return internalObjectLink; }
	
	public void ForceUpdate(object _obj)
	{
		internalObjectLink = _obj;
		UpdateItem (_obj);
	}

	public virtual void UpdateItem(object obj)
	{

	}
}
