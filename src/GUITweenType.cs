/*
 * Enum choosing which property a GUI tween changes, or none.
 */
using UnityEngine;

public enum GUITweenType
{
	none,move,alpha,scale
}
