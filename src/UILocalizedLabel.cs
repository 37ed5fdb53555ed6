/*
 * Localizes the sibling UILabel on Start by setting key on its UILocalize, adding that component
 * first if missing.
 */
using UnityEngine;

public class UILocalizedLabel : MonoBehaviour 
{
	public string key;

	 void Start ()
	{
		Translate ();
	}

	public void Translate()
	{
		var l_lbl   = GetComponent<UILabel>();

		// Without a UILabel nothing is added; calling Translate again reuses the existing
		// UILocalize.
		if(l_lbl)
		{
			var l_local = GetComponent<UILocalize>();
			if(l_local == null)
				l_local = gameObject.AddComponent<UILocalize>();
			l_local.key = key; 
		}
	}
}
