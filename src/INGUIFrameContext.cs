/// <summary>
/// Contract for a frame context that sets up tweens from frame info and handles show and hide.
/// </summary>
public interface INGUIFrameContext
{
	void InitTween(NGUIContextFrameInfo contexInfo);
	void OnShow(object arg);
	void OnHide();
}
