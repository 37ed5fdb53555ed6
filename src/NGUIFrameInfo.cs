/*
 * Per-frame settings that NGUIFrame.OnShow and OnHide pass to ComLibAnimation; the tween fields
 * are read only when isTweenFrame is set.
 */
using System;
using UnityEngine;

[Serializable]
public class NGUIFrameInfo : DBItem 
{
    public GUITweenType showTweenType;
	public float durationTimeShow;
	public float delayShow;
    public GUITweenType hideTweenType;
	public float durationTimeHide;
	public float delayHide;
	public bool isTweenFrame;
	public NGUIContextFrameInfo[] frameContexts;
}
