/*
 * Database record describing a set of sprites in one atlas, with their names kept in a hidden
 * array.
 */
using System;
using UnityEngine;

[Serializable]
public class NGUISpritesInfo : DBItem 
{
	public string description;
	public int countSprites;
	public int indexAtlas;
	[HideInInspector]
	public UIAtlas mAtlas;
	[HideInInspector]
	public string[] mSpriteName;
}
