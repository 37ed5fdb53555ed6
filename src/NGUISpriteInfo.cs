/*
 * Database record naming one sprite in an atlas; the atlas and name fields are hidden from the
 * inspector.
 */
using System;
using UnityEngine;

[Serializable]
public class NGUISpriteInfo : DBItem 
{
	public string description;
	[HideInInspector]
	public UIAtlas mAtlas;
	[HideInInspector]
	public string mSpriteName;
}
