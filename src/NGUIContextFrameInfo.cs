/// <summary>
/// Tween settings for a frame context; InitTween copies them, and they play only when isTweenFrame
/// is set.
/// </summary>
public class NGUIContextFrameInfo : DBItem {
	public GUITweenType showTweenType;
	public float durationTimeShow;
	public float delayShow;

	public GUITweenType hideTweenType;
	public float durationTimeHide;
	public float delayHide;

	public bool isTweenFrame;
}
